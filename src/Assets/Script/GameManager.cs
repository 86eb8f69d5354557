/*
 * Keeps the player's gold, gem, level and exp in step with the data manager's storage record and
 * redraws the HUD texts and exp bar every frame. UpdateGold and UpdateGem refuse any change that
 * would leave a negative total. UpdateExp either stores exp or opens the level-up dialog when the
 * next level's threshold is reached, and UpdateLevel later applies that level's rewards. The silo
 * and barn checks compare the current item count plus the incoming amount with the storage limit
 * before writing to central storage; repeated overflow of the same item opens the storage manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : GenericSingletonClass<GameManager>
{

    /// <summary>
    /// These are copies that ShowResources refreshes from storage, so assigning them directly does
    /// not persist.
    /// </summary>
    public int Gold;
    public int Gem;
    public int Level;
    public int Exp;

    [Header("UI")]
    public Text tx_gold;
    public Text tx_gem;
    public Text tx_exp;
    public Text tx_level;
    public Text tx_storageSilo;
    public Text tx_storageBarn;
    public Image sliderExp;

    //center storage
    public Storage Silo;
    public Storage Barn;

    public string txm_NumberSilo;
    public string txm_NumberBarn;

    /// <summary>
    /// Smoothed frame time used by Performance.
    /// </summary>
    private float deltaTime;

    /// <summary>
    /// Shared by both the silo and barn checks to count repeated overflows of one item ID.
    /// </summary>
    private int countFull;
    private string IdFullSilo;

    private DataManager datamanager;
    private STORAGE storage;

    public override void Awake()
    {
        base.Awake();
        // Cached before ShowResources, which reads it.
        datamanager = DataManager.Instance;
        ShowResources();
    }

    private void Update()
    {
        ShowResources();
        if (Input.GetMouseButtonUp(0))
        {
            // Every left-button release calls the parameterless UpdateStorage.
            datamanager.UpdateStorage();
        }
    }

    public float Performance()
    {
        // Moving average with factor 0.1: each frame moves 10% of the way toward the latest
        // unscaled frame time, so at a steady 0.02 s the result tends to 50 fps.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        float ms = deltaTime * 1000.0f;

        float fps = 1.0f / deltaTime;

        return fps;
    }

    private void ShowResources()
    {
        storage = datamanager.Getstorage();
        Gold = storage.GOLD;
        Gem = storage.GEM;
        Level = storage.LEVEL;
        Exp = storage.EXP;
        {
            tx_gold.text = "" + Gold;
            tx_gem.text = "" + Gem;
            // The threshold is the POINT of the first entry for the next level. For example, Exp
            // 30 with POINT 120 shows "30 / 120" and fills the bar to 0.25.
            tx_exp.text = Exp + " / " + datamanager.GetLevelUp(Level + 1)[0].POINT;
            sliderExp.fillAmount = (float)Exp / (float) datamanager.GetLevelUp(Level + 1)[0].POINT;
            tx_level.text = "" + Level;
        }

        tx_storageSilo.text = datamanager.CheckFullFieldStorage() + "/" + storage.FIELDSTORAGEMAX;
        tx_storageBarn.text = datamanager.CheckFullBarnStorage() + "/" + storage.BARNSTORAGEMAX;
    }

    #region UPDATE RESOURCES

    public bool UpdateGold(int gold)
    {
        // Negative amounts spend. With Gold 100 and gold -150 the sum is -50, so a dialog is
        // shown, nothing is written and false is returned.
        if (gold + Gold < 0)
        {
            Debug.Log("thiếu gold");
            UIController.Instance.ShowDialog(datamanager.GetContent(18));
            return false;
        }
        SFXManager.Instance.PlaySoundCollectGold();
        datamanager.UpdateStorage(gold, 0, 0, 0);
        ShowResources();
        return true;
    }

    public bool UpdateGem(int gem)
    {
        if (gem + Gem < 0)
        {
            Debug.Log("thiếu gem");
            UIController.Instance.ShowDialog(datamanager.GetContent(19));
            return false;
        }
        SFXManager.Instance.PlaySoundCollectGem();
        datamanager.UpdateStorage(0, gem, 0, 0);
        ShowResources();
        return true;
    }

    public void UpdateExp(int exp)
    {
        SFXManager.Instance.PlaySoundCollectExperience();
        // When the threshold is reached this branch writes no exp. It opens the level-up dialog
        // and reloads the shop items; UpdateLevel clears exp later.
        if (Exp + exp >= datamanager.GetLevelUp(Level + 1)[0].POINT)
        {
            LevelUp();
            ShopController.Instance.LoadDataItem();
        }
        else
        {
            datamanager.UpdateStorage(0, 0, 0, exp);
        }
    }

    #endregion

    #region UPDATE STORAGE

    public bool CheckFullFieldStorage(string ID, int Number)
    {
        var storageMax = datamanager.Getstorage().FIELDSTORAGEMAX;
        var siloItemCount = datamanager.CheckFullFieldStorage();
        txm_NumberSilo = "" + siloItemCount;

        // With 48 items and a limit of 50, adding 3 gives 51 and is rejected, while adding 2 gives
        // exactly 50 and is accepted.
        if (siloItemCount + Number > storageMax)
        {
            Debug.Log("Full Field storage");
            UIController.Instance.ShowDialog(datamanager.GetContent(8));
            // The counter increments before the ID check. A new ID's first overflow therefore
            // resets it to 0, the second reaches 1, and the third consecutive overflow of that ID
            // reaches 2 and opens the silo view.
            countFull++;

            if (IdFullSilo != ID)
            {
                countFull = 0;
                IdFullSilo = ID;
            }
            if (countFull == 2)
            {
                StorageMananger.Instance.SiloItem();
                countFull = 0;
            }

            Silo.CheckSpriteStorage(false);
            return false;
        }
        Silo.CheckSpriteStorage(false);
        datamanager.UpdateCenterStorage(ID, Number);
        return true;
    }

    public bool CheckFullBarnStorage(string ID, int Number)
    {
        var storageMax = datamanager.Getstorage().BARNSTORAGEMAX;
        var barnItemCount = datamanager.CheckFullBarnStorage();
        txm_NumberBarn = "" + barnItemCount;

        if (barnItemCount + Number > storageMax)
        {
            Debug.Log("Full barn storage");
            UIController.Instance.ShowDialog(datamanager.GetContent(7));
            // Uses the same counter and ID as the silo check, so silo and barn overflows of one ID
            // count together.
            countFull++;

            if (IdFullSilo != ID)
            {
                countFull = 0;
                IdFullSilo = ID;
            }
            if (countFull == 2)
            {
                StorageMananger.Instance.BarnItem();
                countFull = 0;
            }

            Barn.CheckSpriteStorage(false);
            return false;
        }

        Barn.CheckSpriteStorage(true);
        datamanager.UpdateCenterStorage(ID, Number);
        return true;
    }

    public void CallBackBuyResources(string ID, int Number)
    {
        // Writes to central storage without any capacity check, then shows a confirmation dialog.
        datamanager.UpdateCenterStorage(ID, Number);
        UIController.Instance.ShowDialog(datamanager.GetContent(30));
    }

    #endregion

    #region LEVEL UP

    public void LevelUp()
    {
        // Only shows the dialog and the next level's reward list; level and storage change later,
        // in UpdateLevel.
        UIController.Instance.ShowLevelUp();
        List<LEVELUP> listNextlevel = datamanager.GetLevelUp(Level + 1);
        UIController.Instance.UpdateLevelUp(listNextlevel);
    }

    public void UpdateLevel()
    {
        Debug.Log("Update level thành công");
        // Fetched before Level is incremented, so the list describes the level being entered.
        List<LEVELUP> listNextlevel = datamanager.GetLevelUp(Level + 1);
        Level += 1;
        // Adds the rewards and one level, and passes minus the stored exp so that exp ends at
        // zero.
        datamanager.UpdateStorage(listNextlevel[0].GOLD, listNextlevel[0].GEM, 1, -datamanager.Getstorage().EXP);
        datamanager.UpdateCenterStorage(listNextlevel);
        SFXManager.Instance.PlaySoundLevelUp();
        GoogleAnalyticsV4.instance.LogEvent(Constant.CATALOG_GA, Constant.ACTION, Constant.LABEL, Level);
    }

    #endregion

}
