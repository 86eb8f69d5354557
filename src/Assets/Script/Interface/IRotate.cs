/// <summary>
/// Contract for objects that can be rotated through one call.
/// </summary>
public interface IRotate
{
    void Rotate();
}
