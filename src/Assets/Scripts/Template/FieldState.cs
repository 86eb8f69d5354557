/// <summary>
/// Three stages a field can be in, from None through Harvest.
/// </summary>
public enum FieldState
{
    None,
    Growing,
    Harvest
}
