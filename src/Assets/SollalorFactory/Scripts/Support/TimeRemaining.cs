/*
 * A countdown panel for a timed job that lets the player pay gems to finish early. Init stores the
 * TimeSet, completion action and name, then starts a loop that refreshes the remaining time, gem
 * cost and progress fill every 0.1 seconds. Paying deducts the current cost once, then runs the
 * action and resets the shop canvas.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TimeRemaining : MonoBehaviour
{
    public Button bt_UseDiamond;
    public Text tx_Name;
    public Text tx_timeremaining;
    public Text tx_diamond;
    public Image slider;
    private int dimond;
    private TimeSet timeSet;
    private Action action;
    private bool isUserDimond;
    private void Start()
    {
        bt_UseDiamond.onClick.AddListener(() => UserDiamond());
    }

    public void Init(TimeSet _timeset, Action _action, int _dimond, string _name)
    {
        isUserDimond = false;
        tx_Name.text = name;
        action = _action;
        timeSet = _timeset;
        tx_Name.text = _name;
        StartCoroutine(BeginCountDown());
    }

    private IEnumerator BeginCountDown()
    {
        while (true)
        {
            // Once Complete() reaches zero or below, the canvas is reset on every pass; the loop
            // itself never exits.
            if (timeSet.Complete() <= 0)
            {
                GenericSingletonClass<ShopController>.Instance.ResetCanvas(new Vector2(-10000, 0));

            }
            if (timeSet != null)
            {
                tx_timeremaining.text = timeSet.Remaining();
                dimond = SetDiamond();
                tx_diamond.text = dimond.ToString();
            }
            slider.fillAmount = timeSet.Slider();
            yield return new WaitForSeconds(0.1f);
            if (timeSet != null)
            {
                tx_timeremaining.text = (timeSet.Remaining());
            }
        }
    }

    private int SetDiamond()
    {
        // The cost steps with the seconds left: 1000 seconds is over 900 but within 1800, so it
        // costs 7 gems, and anything above 16200 costs 50.
        if (timeSet.RemainSeconds() <= 300) return 1;
        if (timeSet.RemainSeconds() <= 900) return 3;
        if (timeSet.RemainSeconds() <= 1800) return 7;
        if (timeSet.RemainSeconds() <= 3600) return 10;
        if (timeSet.RemainSeconds() <= 9000) return 15;
        if (timeSet.RemainSeconds() <= 16200) return 25;
        return 50;
    }

    public void UserDiamond()
    {
        // The flag stops a second payment, and it is set only after UpdateGem accepts the charge.
        if (isUserDimond) return;
        if (!GenericSingletonClass<GameManager>.Instance.UpdateGem(-dimond)) return;
        isUserDimond = true;
        Invoke("Execute", 0.05f);
        
    }

    private void Execute()
    {
        action();
        GenericSingletonClass<ShopController>.Instance.ResetCanvas();
    }
}
