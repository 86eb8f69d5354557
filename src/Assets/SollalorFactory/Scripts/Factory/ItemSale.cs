/*
 * A tappable cell in the sale grid that shows one stored product's icon and count. Pressing it
 * passes that CENTERSTORAGE to the callback given in Init, which Sale sets to ShowSaleItem.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemSale : MonoBehaviour, IPointerDownHandler
{
    public Image icon;
    public Text tx_number;
    private CENTERSTORAGE centerstorage;
    private Action<CENTERSTORAGE> action;
    public void Init(CENTERSTORAGE _centerstorage,Action<CENTERSTORAGE> action)
    {
        this.action = action;
        centerstorage = _centerstorage;
        icon.sprite = GenericSingletonClass<Configuration>.Instance.GetIconProduct(centerstorage.ID);
        tx_number.text = centerstorage.Current.ToString();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Init must have run first, or action is null.
        action(centerstorage);
    }
}
