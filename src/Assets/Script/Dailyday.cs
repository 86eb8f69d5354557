/*
 * Shows a daily reward calendar from the data manager's daily rows. On start it decides whether a
 * reward is due by counting whole days since the time saved on the first active row. When a day
 * from 1 to 28 is due and not yet active, it opens the panel and moves the highlight effect onto
 * that day's icon. Continues then claims that day through the data manager and credits its gold,
 * gem or exp through the game manager. ConfirmDailyDay runs before Init on start.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;

public class Dailyday : MonoBehaviour
{
    public GameObject Paneldailyday;
    public GameObject Effect;
    public Image[] arr_icon;
    public Sprite sp_gold, sp_gem, sp_exp;
    private int day;

    private void Start()
    {
        ConfirmDailyDay();
        Init();
    }

    private void Init()
    {
        // Row 0 holds the start time and is skipped. Row i fills icon i-1, so arr_icon needs one
        // entry for each row after the first.
        for (int i = 1; i < GenericSingletonClass<DataManager>.Instance.ListDailyday().Count; i++)
        {
            DAILYDAY dailyday = GenericSingletonClass<DataManager>.Instance.ListDailyday()[i];
            int so_luong = 0;
            // The checks run in the order gold, gem, exp. If a row has several positive amounts,
            // the last one sets both the sprite and the number.
            if (dailyday.GOLD > 0)
            {
                arr_icon[i - 1].sprite = sp_gold;
                so_luong = dailyday.GOLD;
            }
            if (dailyday.GEM > 0)
            {
                arr_icon[i - 1].sprite = sp_gem;
                so_luong = dailyday.GEM;
            }
            if (dailyday.EXP > 0)
            {
                arr_icon[i - 1].sprite = sp_exp;
                so_luong = dailyday.EXP;
            }
            arr_icon[i - 1].transform.GetChild(0).GetComponent<Text>().text = so_luong.ToString();

            // Child 0 of each icon is the amount label. Child 1 is switched on for rows whose
            // ACTIVE is 1 and is not touched for other rows.
            if (dailyday.ACTIVE == 1)
            {
                arr_icon[i - 1].transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    private void ConfirmDailyDay()
    {
        // With 29 active rows no reward is offered.
        if (GenericSingletonClass<DataManager>.Instance.ListDailyActive().Count == 29)
        {
            return;
        }

        // On first run (at most one active row and an empty TIME on row 0), the start is saved and
        // nothing is offered this session.
        if (GenericSingletonClass<DataManager>.Instance.ListDailyActive().Count <= 1 && string.IsNullOrEmpty(GenericSingletonClass<DataManager>.Instance.ListDailyday()[0].TIME))
        {
            GenericSingletonClass<DataManager>.Instance.SaveDailyDayFirst();
            return;
        }

        DAILYDAY tmp = GenericSingletonClass<DataManager>.Instance.ListDailyActive().FirstOrDefault();
        DateTime FirtTime = DateTime.Parse(tmp.TIME);
        System.TimeSpan different = (System.DateTime.Now).Subtract(FirtTime);

        // Rebuilds the span in whole seconds. For example, 2 days 5 hours gives 172800 + 18000 =
        // 190800 seconds, and integer division by 86400 yields day 2.
        int totalSeconds = different.Days * 24 * 60 * 60 + different.Hours * 60 * 60 + different.Minutes * 60 + different.Seconds;

        int int_day = totalSeconds / 86400;
        Debug.Log(int_day);

        // Day 0 (the start day itself) and anything past 28 are ignored, which keeps day - 1
        // inside arr_icon.
        if (int_day <= 0 || int_day > 28)
        {
            return;
        }

        if (GenericSingletonClass<DataManager>.Instance.CheckDayActive(int_day))
        {
            return;
        }
        else
        {
            Paneldailyday.SetActive(true);
            day = int_day;
            // The effect is placed on icon day - 1, matching Init's row-to-icon offset.
            Effect.GetComponent<RectTransform>().position = arr_icon[day - 1].rectTransform.position;
        }
    }

    public void Continues()
    {
        Paneldailyday.SetActive(false);
        // Uses the day set in ConfirmDailyDay; each positive amount on the returned row is
        // credited separately.
        DAILYDAY dailyday = GenericSingletonClass<DataManager>.Instance.ReciveDailyday(day);
        if (dailyday.GOLD > 0)
        {
            GenericSingletonClass<GameManager>.Instance.UpdateGold(dailyday.GOLD);
        }
        if (dailyday.GEM > 0)
        {
            GenericSingletonClass<GameManager>.Instance.UpdateGem(dailyday.GEM);
        }
        if (dailyday.EXP > 0)
        {
            GenericSingletonClass<GameManager>.Instance.UpdateExp(dailyday.EXP);
        }
    }
}
