/// <summary>
/// Contract for placeable objects: build, seed with an ID, harvest.
/// </summary>
public interface IBuildable
{
    void Build();
    void Seed(string ID);
    void HarvestField();
}
