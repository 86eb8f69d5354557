/*
 * Shows one required item of an order: its icon, the stored and needed counts, a tint on the
 * stored count and a tick when stock is enough. Pressing and releasing show and hide
 * OrderManager's dialog for the item's ID.
 */
using UnityEngine;
using UnityEngine.UI;
using DoozyUI;

public class ItemOrderProduct : MonoBehaviour
{
    public Image icon;
    public Text tx_Current, tx_Need;
    public GameObject tick;
    private string ID;

    public void Ini(string ID, int Current, int Need)
    {
        this.ID = ID;
        icon.sprite = GenericSingletonClass<Configuration>.Instance.GetIconProduct(ID);
        // Stock equal to the need counts as enough, so 3 of 3 stays white and shows the tick.
        Color cl = Current < Need ? new Color(0.88671875f, 0.51953125f, 0.51953125f, 1) : Color.white;
        tx_Current.color = cl;
        bool isEnough = Current < Need ? false : true;
        tick.SetActive(isEnough);
        tx_Current.text = Current.ToString();
        tx_Need.text = Need.ToString();
    }

    public void OnDown()
    {
        GenericSingletonClass<OrderManager>.Instance.ShowDialog(ID, transform.position);
    }
    public void OnUp()
    {
        GenericSingletonClass<OrderManager>.Instance.DisDialog();
    }

}
