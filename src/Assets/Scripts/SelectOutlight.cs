/*
 * Keeps at most one object highlighted at a time, turning the previous outline off before showing
 * the new one.
 */
using UnityEngine;

public class SelectOutlight : GenericSingletonClass<SelectOutlight>
{
    IOutlight outlight;

    public void Outlight(IOutlight _outlight)
    {
        if(outlight!=null)
        {
            outlight.DisOutLight();
        }
        outlight = _outlight;
        outlight.ShowOutLight();
    }

    /// <summary>
    /// Clears any current highlight, so the next Outlight call has nothing to turn off.
    /// </summary>
    public void NoOutlight()
    {
        if(outlight!=null)
        {
            outlight.DisOutLight();
        }
        outlight = null;
    }
}
