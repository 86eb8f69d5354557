/*
 * Schedules visiting NPCs and runs the trade dialog. A never-ending coroutine counts the NPC
 * records, waits 5 or 15 minutes, then sends a random NPC from gridNPCpoint into the house. At
 * level 2, a first visit is sent at once, only once, remembered in PlayerPrefs. RandomProduct
 * picks a crop, good or product for the current level, with a quantity and price, and hands them
 * to a callback. BuyProductToNPC fills the panel for a chosen PersonNPC and remembers that NPC, so
 * the three buttons act on it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NPCManager : GenericSingletonClass<NPCManager>
{
    public DOTweenPath npcpathon, npcpathon1, npcpathoff, npcpathoff1;
    public GameObject gridPointIdle, gridNPCpoint;
    public GameObject[] spine;
    private float time;
    private bool IsCloneNPC;
    private PersonNPC personNPC;
    #region UI NPC
    [Header("UI NPC")]
    public GameObject panel_NPC;
    public Text tx_title, tx_yes, tx_no, tx_wait, tx_youhave, tx_number_product, tx_gold;
    public Image icon_product, icon_youhave;
    public Button bt_yes, bt_no, bt_wait;
    #endregion

    private void Awake()
    {
        bt_yes.onClick.AddListener(GiaoDichThanhCong);
        bt_no.onClick.AddListener(GiaoDichThatBai);
        bt_wait.onClick.AddListener(Wait);
    }

    private IEnumerator Start()
    {

        while (true)
        {
            // Fewer than two records wait 5 minutes and exactly two wait 15. Three or more skip
            // spawning but still wait the last time set, which is zero before any interval was
            // chosen.
            int countNPC = GenericSingletonClass<DataManager>.Instance.GetAllNPCGiaoDich().Count;
            IsCloneNPC = true;
            // The NPCStart key makes this immediate level-2 visit happen only while the key is
            // absent from PlayerPrefs.
            if (GenericSingletonClass<GameManager>.Instance.Level == 2 && !PlayerPrefs.HasKey("NPCStart"))
            {
                PlayerPrefs.SetString("NPCStart", "start");
                PlayerPrefs.Save();
                int index = Random.Range(0, gridNPCpoint.transform.childCount);
                StartCoroutine(gridNPCpoint.transform.GetChild(index).GetComponent<PersonNPC>().MoveInHouse());
                GenericSingletonClass<Achievements>.Instance.FriendlyNeighbor();
            }
            if (countNPC <= 1)
            {
                time = 60 * 5f;
            }
            else if (countNPC == 2)
            {
                time = 60 * 15f;
            }
            else
            {
                IsCloneNPC = false;
            }
            yield return new WaitForSeconds(time);
            // Level is checked again after the wait, so no NPC arrives below level 2.
            if (IsCloneNPC && GenericSingletonClass<GameManager>.Instance.Level >= 2)
            {
                int index = Random.Range(0, gridNPCpoint.transform.childCount);
                StartCoroutine(gridNPCpoint.transform.GetChild(index).GetComponent<PersonNPC>().MoveInHouse());
                GenericSingletonClass<Achievements>.Instance.FriendlyNeighbor();
            }
        }
    }

    public Vector3 RandomPositionIdle()
    {
        int index = Random.Range(0, gridPointIdle.transform.childCount);
        return gridPointIdle.transform.GetChild(index).transform.position;
    }
    public void RandomProduct(System.Action<string, int, int> action)
    {
        string idP = string.Empty;
        // Random.Range with ints excludes the upper bound, so the quantity is 1 to 19 and the type
        // is 0, 1 or 2.
        int number = Random.Range(1, 20);
        int gold = 0;
        List<CROP> listCrop = new List<CROP>();
        List<GOOD> listGood = new List<GOOD>();
        List<PRODUCT> listProduct = new List<PRODUCT>();
        Debug.Log("string dang random");
        int type = Random.Range(0, 3);
        int levelCurrent = GenericSingletonClass<GameManager>.Instance.Level;

        /*==================================================*/
        if (type == 0)
        {
            listCrop = GenericSingletonClass<DataManager>.Instance.GetCrop(levelCurrent);
            CROP p = listCrop[Random.Range(0, listCrop.Count)];
            idP = p.ID;
            gold = p.Gold;
        }
        /*==================================================*/
        else if (type == 1)
        {
            listGood = GenericSingletonClass<DataManager>.Instance.GetAllGood(levelCurrent);
            GOOD p = listGood[Random.Range(0, listGood.Count)];
            idP = p.ID;
            // A good's price runs from PriceMin up to PriceMax minus one, because the int upper
            // bound is exclusive.
            gold = Random.Range(p.PriceMin, p.PriceMax);
        }
        /*==================================================*/
        else
        {
            listProduct = GenericSingletonClass<DataManager>.Instance.GetAllProduct(levelCurrent);
            PRODUCT p = listProduct[Random.Range(0, listProduct.Count)];
            idP = p.ID;
            gold = p.Price;
        }
        // The callback receives the item ID, the quantity and the gold offered.
        action.Invoke(idP, number, gold);
    }

    public void BuyProductToNPC(PersonNPC _personNPC)
    {
        // An NPC without a requested item ID opens no dialog.
        if (_personNPC.npc.IDN == string.Empty || _personNPC.npc.IDN == null) return;
        panel_NPC.gameObject.SetActive(true);
        personNPC = _personNPC;
        tx_title.text = GenericSingletonClass<DataManager>.Instance.GetContent(5);
        tx_yes.text = GenericSingletonClass<DataManager>.Instance.GetContent(2);
        tx_no.text = GenericSingletonClass<DataManager>.Instance.GetContent(3);
        tx_wait.text = GenericSingletonClass<DataManager>.Instance.GetContent(4);
        // Shows the stored amount of the requested item after the label from content 6.
        tx_youhave.text = GenericSingletonClass<DataManager>.Instance.GetContent(6) + ":  " + GenericSingletonClass<DataManager>.Instance.GetCenterstorage(_personNPC.npc.IDN).Current;
        tx_number_product.text = _personNPC.npc.NUMBER.ToString();
        tx_gold.text = _personNPC.npc.GOLD.ToString();
        icon_product.sprite = GenericSingletonClass<Configuration>.Instance.GetIconProduct(_personNPC.npc.IDN);
        icon_youhave.sprite = icon_product.sprite;
        // Index 0 of spine is never touched. The entry matching the NPC's ST is shown and the
        // others are hidden.
        for (int i = 1; i < spine.Length; i++)
        {
            if (i == _personNPC.npc.ST)
            {
                spine[i].SetActive(true);
            }
            else if (spine[i] != null)
            {
                spine[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Both answer buttons close the panel and pass the result to the NPC stored by
    /// BuyProductToNPC. Wait only closes the panel, leaving the NPC in the house.
    /// </summary>
    public void GiaoDichThanhCong()
    {
        panel_NPC.SetActive(false);
        personNPC.GiaoDichThanhCong();
    }
    public void GiaoDichThatBai()
    {
        panel_NPC.SetActive(false);
        personNPC.GiaoDichThatBai();
    }

    public void Wait()
    {
        panel_NPC.SetActive(false);
    }
}
