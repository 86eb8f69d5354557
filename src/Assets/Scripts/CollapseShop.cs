/*
 * Clicking this object's collider opens the in-game shop through the ShopInGame singleton.
 */
using UnityEngine;

public class CollapseShop : MonoBehaviour
{
    private void OnMouseUp()
    {
        GenericSingletonClass<ShopInGame>.Instance.ShowShopIngame();
    }
}
