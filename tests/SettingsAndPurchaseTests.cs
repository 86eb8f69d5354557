/*
 * Covers the gold and gem package window, whose demo billing credits a package only when marked
 * paid. Also covers the settings panel: music and sound toggles saved to the SETTING row, and the
 * farm name written to storage. The language switch reloads the farm in Vietnamese while keeping
 * gold, buildings and the sound setting.
 */
using Xunit;

public class SettingsAndPurchaseTests
{
    [Fact]
    public void PackagesShowAndTheUnpaidBillingCreditsNothing()
    {
        var game = new Game();
        game.Do("click BuyGold", "wait 0.5");
        string screen = game.Screen();
        Assert.Contains("HUD/IAP/Title: Buy gold", screen);
        Assert.Contains("HUD/IAP/Package6/Amount: 80000", screen);
        // Package2 on the gold tab is clicked while unpaid, so gold stays 1000 too.
        game.Do("click Package2", "wait 0.5", "click BuyGem", "wait 0.5");
        Assert.Contains("HUD/IAP/Package1/Name: Handful of gems", game.Screen());
        game.Do("click Package1", "wait 0.5");
        Assert.Contains("IAPDemo: gem1 unpaid", game.Log.ToString());
        Assert.Equal(1000, Game.Gold);
        Assert.Equal(100, Game.Gem);
    }

    [Fact]
    public void APaidAnswerCreditsTheChosenPackage()
    {
        var game = new Game();
        // Marks the demo billing as paid, so Package3 on the gem tab adds 120 gems and gold is
        // untouched.
        IAP.Instance.iapdemo.SetPaidForTest(true);
        game.Do("click BuyGold", "wait 0.5", "click GemTab", "click Package3", "wait 0.5");
        Assert.Equal(100 + 120, Game.Gem);
        Assert.Equal(1000, Game.Gold);
    }

    [Fact]
    public void MusicAndSoundSwitchOffAndAreKeptAndTheFarmIsNamed()
    {
        var game = new Game();
        Assert.False(Game.Shown("HUD/Setting"));
        game.Do("click SettingButton", "wait 0.5", "click Setting/Music", "click Setting/Sound");
        Assert.Contains("HUD/Setting/Music/Text: Off", game.Screen());
        Assert.True(SFXManager.Instance.music.mute && SFXManager.Instance.sound.mute);
        // The row is read from the save without a pause or quit, so the toggles must be written at
        // once.
        SETTING setting = game.Saved<SETTING>()[0];
        Assert.Equal(0, setting.MUSIC);
        Assert.Equal(0, setting.SOUND);

        // An empty input field is listed as [] before the next element's text.
        Assert.Contains("HUD/Setting/Name: []\nHUD/Setting/NameOK/Text: OK", game.Screen()); // the name field, listed while empty
        // The second Music click switches music back on.
        game.Do("type Setting/Name Sunny Acres", "click Setting/NameOK", "click Setting/Music", "click Setting/Continue");
        Assert.Equal("Sunny Acres", Game.Data.Getstorage().NAME);
        Assert.False(SFXManager.Instance.music.mute);
        Assert.False(Game.Shown("HUD/Setting"));
    }

    [Fact]
    public void TheLanguageSwitchReloadsTheFarmInVietnamese()
    {
        var game = new Game();
        Assert.Contains("HUD/ShopButton/Text: Shop", game.Screen()); // a static label, from its DIALOG row
        // Sound off and a bought F1 (50 gold) are the state that must survive the reload.
        game.Do("click SettingButton", "click Setting/Sound", "click ShopButton", "click TabMachines",
            "drag F1 2 -8", "wait 0.5", "click SettingButton", "click Setting/TiengViet", "wait 1", "click SettingButton", "wait 0.5");
        string screen = game.Screen();
        Assert.Contains("HUD/Setting/Title: Cài đặt", screen);
        Assert.Contains("HUD/Setting/English/Text: English\nHUD/Setting/TiengViet/Text: Tiếng Việt", screen);
        Assert.Contains("HUD/Setting/Sound/Text: Tắt", screen);
        Assert.Contains("HUD/ShopButton/Text: Cửa hàng", screen);
        // Content rows switch language too: GetContent(19) now returns its Vietnamese text.
        Assert.Equal("Không đủ kim cương", Game.Data.GetContent(19));
        Assert.True(SFXManager.Instance.sound.mute);
        Assert.Equal(950, Game.Gold);
        Assert.Single(Game.Data.GetProduction());
    }
}
