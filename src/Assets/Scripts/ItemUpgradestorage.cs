/*
 * One row of the storage-upgrade requirement list. Init reads the required product, amount and gem
 * price from an UPGRADESTORAGE, compares the amount with what central storage holds, and returns
 * whether the requirement is met. The gem button buys one unit and asks StorageMananger to redraw
 * the upgrade view. SubtrackTool removes the required amount from central storage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUpgradestorage : MonoBehaviour
{
    public Text tx_numbercurrent;
    public Text tx_numberneed;
    public Text tx_gem;
    public Button bt_BuyGem;
    private Image image;
    private string ID;
    private int gem;
    private int numbercurrent;
    private UPGRADESTORAGE upgradeStorage;
    void Awake()
    {
        image = GetComponent<Image>();
        bt_BuyGem.onClick.AddListener(() => OnClickGem());
    }


    public bool Init(UPGRADESTORAGE _upgradestorage)
    {
        upgradeStorage = _upgradestorage;
        // Fetches the Image here too, in case Init runs before Awake has cached it.
        if (image == null)
        {
            image = GetComponent<Image>();
        }
        ID = upgradeStorage.ID;
        gem = upgradeStorage.GEM;
        numbercurrent = GenericSingletonClass<DataManager>.Instance.GetCenterstorage(ID).Current;
        image.sprite = GenericSingletonClass<Configuration>.Instance.GetIconProduct(ID);
        tx_numbercurrent.text = numbercurrent.ToString();
        tx_numberneed.text = "/" + upgradeStorage.NUMBER;
        tx_gem.text = gem.ToString();
        // Holding less than required (for example 3 of 5) shows the count in red and returns
        // false; 5 of 5 or more shows white and returns true.
        if (numbercurrent < upgradeStorage.NUMBER)
        {
            tx_numbercurrent.color = new Color(216f / 255, 78f / 256, 78f / 256);
        } else
        {
            tx_numbercurrent.color = Color.white;
        }
        if (numbercurrent < upgradeStorage.NUMBER)
        {
            return false;
        }
        return true;

    }

    private void OnClickGem()
    {
        Debug.Log("mua them soo luong cua san pham nay");
        // The unit is added only if UpdateGem accepted the deduction, but the upgrade view is
        // refreshed either way.
        if (GenericSingletonClass<GameManager>.Instance.UpdateGem(-gem))
        {
            GenericSingletonClass<DataManager>.Instance.UpdateCenterStorage(ID, 1);
        }
        GenericSingletonClass<StorageMananger>.Instance.BTShowUpgrade();
    }

    public void SubtrackTool()
    {
        // Removes exactly NUMBER units, the same amount Init checked against.
        GenericSingletonClass<DataManager>.Instance.UpdateCenterStorage(ID, -upgradeStorage.NUMBER);
    }
}
