/*
 * Greys out and disables both the feed and harvest buttons, then re-enables each one if any animal
 * needs it. STATE 0 enables feeding and STATE 2 enables harvest, so an empty list leaves both
 * disabled. The feed tint goes on the icon's first child image, while the harvest tint goes on the
 * harvest image itself.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopFeed : MonoBehaviour
{
    public Image icon, harvest;
    public void LoadFeed(System.Collections.Generic.List<Animal> lsanimal)
    {
        HideIcon();
        HideHarvest();
        Debug.Log(lsanimal.Count);
        foreach (Animal n in lsanimal)
        {

            if (n.ingameanimal.STATE == 0)
                ShowIcon();
            if (n.ingameanimal.STATE == 2)
                ShowHarvest();
        }
    }
    void ShowIcon()
    {
        icon.raycastTarget = true;
        icon.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }
    void ShowHarvest()
    {
        harvest.raycastTarget = true;
        harvest.color = new Color(1, 1, 1, 1);
    }
    void HideIcon()
    {
        icon.raycastTarget = false;
        icon.transform.GetChild(0).GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
    }
    void HideHarvest()
    {
        harvest.raycastTarget = false;
        harvest.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }
}
