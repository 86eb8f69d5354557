/*
 * Drives a list of fourteen achievement rows, AC1 to AC14, and records progress through
 * DataManager. Game code calls the public methods. Most of them pass the record straight to
 * DataManager. FasterHarvest, TurbTrucker and AnimalProductsCollector keep a count for this
 * session and go through Settime. Any of these can set isUpdate. The next left mouse release then
 * rebuilds every row and calls DataManager.UpdateAchievement. Nothing here clears isUpdate, so
 * each later release does the same.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Achievements : GenericSingletonClass<Achievements>
{
    public RectTransform content;
    public ItemAchievement[] grid_itemachievement;
    public GameObject effectAchievements;
    public GameObject uieffect;
    private bool isUpdate;

    private DateTime datetime;
    private int harvestfield;
    private int deliversorder;
    private int collectanimal;

    void Start()
    {
        // Settime measures elapsed time from this moment.
        datetime = DateTime.Now;
        Init();
    }

    /// <summary>
    /// Scrolls the list so the first row whose Receive button is shown sits one row below the top.
    /// Each row is taken as 161 units tall, so row index 3 gives y = 322 and row 0 gives y = -161.
    /// If no row can be claimed, the list stays at the top.
    /// </summary>
    public void AutoScroll()
    {
        content.anchoredPosition = new Vector2(0, 0);
        for (int i = 0; i < grid_itemachievement.Length; i++)
        {
            if (grid_itemachievement[i].GetRecive)
            {
                Debug.Log(i);
                content.anchoredPosition = new Vector2(0, (i - 1) * 161);
                break;
            }
        }
    }

    /// <summary>
    /// Hides the effect until a row whose target is met turns it back on. Rows are bound by
    /// position, so grid_itemachievement[0] gets AC1. The array needs at least 14 entries.
    /// </summary>
    void Init()
    {
        effectAchievements.SetActive(false);
        for (int i = 0; i < 14; i++)
        {
            string id = "AC" + (i + 1);
            List<ACHIEVEMENT> ls_achievements = GenericSingletonClass<DataManager>.Instance.GetAchievementID(id);
            INGAMEACHIEVEMENT ingameachievement = GenericSingletonClass<DataManager>.Instance.GetIngameAchievement(id);
            grid_itemachievement[i].Init(ls_achievements, ingameachievement);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) && isUpdate)
        {
            Init();
            DataManager.Instance.UpdateAchievement();
        }
    }

    //1 Hoàn thành đơn hàng 
    public void TruckDeliveries()
    {
        Debug.Log("da vao toi day roi");
        isUpdate = true;
        ConfirmAchievement("AC1");
    }
    //2 Hàng xóm thân thiện
    public void FriendlyNeighbor()
    {
        isUpdate = true;
        ConfirmAchievement("AC2");
    }



    public void EggCollector()
    {
        isUpdate = true;
        ConfirmAchievement("AC3");
    }

    public void MilkyWay()
    {
        isUpdate = true;
        ConfirmAchievement("AC4");
    }

    public void BaconCollector()
    {
        isUpdate = true;
        ConfirmAchievement("AC5");
    }

    public void WoolHarvest()
    {
        isUpdate = true;
        ConfirmAchievement("AC6");
    }

    public void GotGoatMilk()
    {
        isUpdate = true;
        ConfirmAchievement("AC7");
    }

    public void BiggestFarm()
    {
        isUpdate = true;
        ConfirmAchievement("AC8");
    }

    /// <summary>
    /// Reads the stored record and hands it back to DataManager with no count.
    /// </summary>
    void ConfirmAchievement(string ID)
    {
        INGAMEACHIEVEMENT ingameachievement = DataManager.Instance.GetIngameAchievement(ID);
        DataManager.Instance.UpdateIngamAchievement(ingameachievement);
    }

    public void FasterHarvest()
    {
        // Session counter, starting at 0 on each run. The other two counters work the same way.
        harvestfield += 1;
        Settime("AC9", harvestfield);
    }

    public void LovelyFarms()
    {
        isUpdate = true;
        ConfirmAchievement("AC10");
    }

    public void BestFriends()
    {
        isUpdate = true;
        ConfirmAchievement("AC11");
    }

    public void TurbTrucker()
    {
        deliversorder += 1;
        Settime("AC12", deliversorder);
    }

    public void AnimalProductsCollector()
    {
        collectanimal += 1;
        Settime("AC13", collectanimal);
    }

    public void FarmNeighbor()
    {
        isUpdate = true;
        ConfirmAchievement("AC14");
    }

    /// <summary>
    /// Returns true only when it writes progress. STATE is the tier reached. A value above 2 means
    /// all three tiers are done, and STATE indexes the config list.
    /// </summary>
    public bool Settime(string ID, int number)
    {
        INGAMEACHIEVEMENT ingameachievement = DataManager.Instance.GetIngameAchievement(ID);

        if (ingameachievement.STATE > 2)
        {
            return false;
        }
        else
        {
            ACHIEVEMENT achievementConfig = DataManager.Instance.GetAchievementID(ID)[ingameachievement.STATE];
            // This tier is already complete, so nothing is written.
            if (ingameachievement.NUMBER >= achievementConfig.NUMBER)
            {
                return false;
            }

            TimeSpan fromdatetime = DateTime.Now.Subtract(datetime);

            // Holds whole elapsed seconds, not minutes. For example, 1 minute 5 seconds gives 65.
            // That value is compared with the config's MINUTES.
            int minutes = (fromdatetime.Days * 24 * 60 * 60) + (fromdatetime.Hours * 60 * 60) + fromdatetime.Minutes * 60 + fromdatetime.Seconds;
            if( minutes >= achievementConfig.MINUTES && number >= achievementConfig.NUMBER)
            {
                // Sets the stored count to the tier target, not to the session count.
                DataManager.Instance.UpdateIngamAchievement(ingameachievement, achievementConfig.NUMBER);
                isUpdate = true;
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The bool overload toggles effectAchievements. The parameterless one only switches uieffect
    /// on.
    /// </summary>
    public void ShowEffect(bool isActive)
    {
        effectAchievements.SetActive(isActive);
    }

    public void ShowEffect()
    {
        uieffect.SetActive(true);
    }
}
