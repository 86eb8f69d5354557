// Stand-in of the ad service (the ad network plug-in the game showed interstitial ads with):
// there is no ad network here, so Interstitia() only logs that an interstitial ad would show.
using UnityEngine;

public class AdsManager : GenericSingletonClass<AdsManager>
{
    public void Interstitia()
    {
        Debug.Log("AdsManager: an interstitial ad would show here (no ad network)");
    }
}
