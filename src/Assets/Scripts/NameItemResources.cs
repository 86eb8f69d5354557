/// <summary>
/// Resource folder names; a value's ToString() selects the folder prefabs load from.
/// </summary>
public enum NameItemResources
{
    Shelter,
    Animal,
    Machine,
    TreeAndBush,
    TreeDeco,
    Item
}
