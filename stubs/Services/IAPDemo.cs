// Stand-in of the billing service (the store's in-app purchase plug-in behind IAP): no store, no payment.
// It always answers unpaid: PurchaseAction does not call its callback, so nothing is credited.
// Only a test's own call to SetPaidForTest(true) makes it answer paid; nothing in the game calls it.
using System;
using UnityEngine;

public class IAPDemo : MonoBehaviour
{
    private bool isPaid;
    private string package;

    public void Init(string[] packageGold, int[] gold, string[] packageGem, int[] gem, string appKey, string hashKey)
    {
        Debug.Log("IAPDemo: billing stand-in, " + (packageGold != null ? packageGold.Length : 0) + " gold and "
            + (packageGem != null ? packageGem.Length : 0) + " gem packages, no store");
    }

    public void PurchaseButtonClick(string _package)
    {
        package = _package;
        Debug.Log("IAPDemo: purchase of " + package + " requested");
    }

    public void PurchaseAction(Action onPaid)
    {
        if (!isPaid)
        {
            Debug.Log("IAPDemo: " + package + " unpaid (no billing service)");
            return;
        }
        Debug.Log("IAPDemo: " + package + " paid (test)");
        if (onPaid != null)
            onPaid();
    }

    public void SetPaidForTest(bool paid)
    {
        isPaid = paid;
    }
}
