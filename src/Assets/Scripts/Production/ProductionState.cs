/// <summary>
/// Stages a production machine's construction passes through, in declared order.
/// </summary>
public enum ProductionState
{
    Building,
    BuildComplete,
    Built
}
