/// <summary>
/// The two kinds of tree object: a tree or a bush.
/// </summary>
public enum TypeTree
{
    Trees,
    Bush
}
