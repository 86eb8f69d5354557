/// <summary>
/// Contract for objects offering ShowOutLight and DisOutLight calls.
/// </summary>
public interface IOutlight
{
    void ShowOutLight();
    void DisOutLight();
}
