/*
 * Renders one achievement row from its three tier configs and the player's stored record. It also
 * pays out the reward when the player claims the current tier. Achievements.Init calls Init.
 * Receive grants the reward, gets the updated record from DataManager, and redraws through Init.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemAchievement : MonoBehaviour
{
    [Header("UI")]
    public Text tx_name;
    public Text tx_content;
    public Text tx_state;
    public Text tx_exp;
    public Text tx_gem;
    public Image slide;
    public Button bt_receive;
    public GameObject[] grid_star;
    private ACHIEVEMENT achievement;
    private INGAMEACHIEVEMENT ingamachievement;

    private List<ACHIEVEMENT> ls_achievement = new List<ACHIEVEMENT>();

    /// <summary>
    /// True while the Receive button is visible. AutoScroll relies on this.
    /// </summary>
    public bool GetRecive
    {
        get
        {
            return bt_receive.gameObject.activeSelf;
        }
    }

    public void Init(List<ACHIEVEMENT> _ls_achievements, INGAMEACHIEVEMENT _ingameachievement)
    {
        ls_achievement = _ls_achievements;
        ingamachievement = _ingameachievement;

        // Once every tier is done (STATE 3 or more), the row keeps showing the third tier.
        if (ingamachievement.STATE < 3)
        {
            achievement = _ls_achievements[ingamachievement.STATE];
        }
        else
        {
            achievement = _ls_achievements[2];
        }

        // Lights STATE stars, capped at three. STATE 0 gives -1, so no stars light; STATE 2 lights
        // stars 0 and 1.
        int state = ingamachievement.STATE - 1 > 2 ? 2 : ingamachievement.STATE - 1;
        for (int i = 0; i < 3; i++)
        {
            if (i <= state)
            {
                grid_star[i].gameObject.SetActive(true);
            }
            else
            {
                grid_star[i].gameObject.SetActive(false);
            }
        }
        tx_name.text = achievement.NAME;
        tx_content.text = achievement.CONTENT;
        tx_state.text = ingamachievement.NUMBER + "/" + achievement.NUMBER;
        tx_exp.text = achievement.EXP.ToString();
        tx_gem.text = achievement.GEM.ToString();

        // Turning the count into a float avoids integer division, so 3 of 10 fills to 0.3.
        slide.fillAmount = float.Parse(ingamachievement.NUMBER.ToString()) / achievement.NUMBER;

        if (ingamachievement.NUMBER >= achievement.NUMBER)
        {
            // Any single claimable row turns on the shared effect.
            Achievements.Instance.ShowEffect(true);
            slide.gameObject.SetActive(false);
            bt_receive.gameObject.SetActive(true);

        }
        else
        {
            slide.gameObject.SetActive(true);
            bt_receive.gameObject.SetActive(false);
        }

        // Finished achievements show neither the bar nor the button.
        if (ingamachievement.STATE >= 3)
        {
            slide.gameObject.SetActive(false);
            bt_receive.gameObject.SetActive(false);
        }
    }

    public void Receive()
    {
        if (ingamachievement.STATE >= 3)
        {
            return;
        }
        // Skips the claim if the tier target is not met yet.
        if (ingamachievement.NUMBER < achievement.NUMBER)
        {
            return;
        }



        GameManager.Instance.UpdateExp(achievement.EXP);
        GameManager.Instance.UpdateGem(achievement.GEM);

        // Re-Init shows the next tier, or the finished state.
        ingamachievement = DataManager.Instance.UpdateAchievement(ingamachievement);
        Achievements.Instance.ShowEffect();
        Init(ls_achievement, ingamachievement);
    }
}
