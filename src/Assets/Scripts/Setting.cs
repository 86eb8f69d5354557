/*
 * Drives the settings panel. It loads the saved SETTING, wires the buttons, fills labels from
 * DataManager content entries, toggles music and sound, changes language by storing a PlayerPrefs
 * flag and reloading scene 0, and renames the player. Each toggle saves through UpdateSetting and
 * then ConfirmMusicSound brings labels, icons and SFXManager back in line.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Setting : MonoBehaviour
{
    //public 
    public GameObject panelsetting;
    public Button btsetting;
    public Text tx_title;
    public Text tx_music;
    public Image iconmusic;
    public Text tx_Sound;
    public Image iconsound;
    public Text tx_language;
    public Text tx_changename;
    public Button bt_music;
    public Button bt_sound;
    public Button bt_continues;
    public Sprite[] sp_music;
    public Sprite[] sp_sound;
    public Button bt_language_tiengviet;
    public Button bt_language_english;
    public InputField input_Name;
    public Button bt_continues_changedName;

    //private
    [HideInInspector]
    public SETTING _setting;
    public SFXManager sfx;
    /// <summary>
    /// _setting must be loaded before ConfirmMusicSound reads it, so the initial state is applied
    /// once Start has wired everything.
    /// </summary>
    void Start()
    {
        _setting = GenericSingletonClass<DataManager>.Instance.GetSetting();
        btsetting.onClick.AddListener(Showsetting);
        bt_continues.onClick.AddListener(HideSetting);
        bt_music.onClick.AddListener(ChangedValueMusic);
        bt_sound.onClick.AddListener(ChangedValueSound);
        bt_language_tiengviet.onClick.AddListener(SetLanguageTiengViet);
        bt_language_english.onClick.AddListener(SetLanguageEnglish);
        bt_continues_changedName.onClick.AddListener(SetName);
        Init();
        ConfirmMusicSound();
    }
    void Init()
    {
        tx_title.text = GenericSingletonClass<DataManager>.Instance.GetContent(32);
        tx_language.text = GenericSingletonClass<DataManager>.Instance.GetContent(35);
        tx_changename.text = GenericSingletonClass<DataManager>.Instance.GetContent(36);
        bt_continues.GetComponentInChildren<Text>().text = GenericSingletonClass<DataManager>.Instance.GetContent(37);
    }
    /// <summary>
    /// Opening is ignored while the camera is moving, and any open shop canvas is reset first.
    /// </summary>
    private void Showsetting()
    {
        if (GenericSingletonClass<CameraController>.Instance.isMove)
            return;
        GenericSingletonClass<ShopController>.Instance.ResetCanvas();
        panelsetting.SetActive(true);
    }
    private void HideSetting()
    {
        panelsetting.SetActive(false);
    }

    /// <summary>
    /// A value of 1 shows content 33 with sprite 0 and calls the SFX method with false; any other
    /// value shows content 34 with sprite 1 and passes true. sp_music and sp_sound each need two
    /// sprites.
    /// </summary>
    private void ConfirmMusicSound()
    {
        if (_setting.MUSIC == 1)
        {
            tx_music.text = GenericSingletonClass<DataManager>.Instance.GetContent(33);
            iconmusic.sprite = sp_music[0];
            sfx.ConfirmMusic(false);
        }
        else
        {
            tx_music.text = GenericSingletonClass<DataManager>.Instance.GetContent(34);
            iconmusic.sprite = sp_music[1];
            sfx.ConfirmMusic(true);
        }
        if (_setting.SOUND == 1)
        {
            tx_Sound.text = GenericSingletonClass<DataManager>.Instance.GetContent(33);
            iconsound.sprite = sp_sound[0];
            sfx.ConfimSound(false);
        }
        else
        {
            tx_Sound.text = GenericSingletonClass<DataManager>.Instance.GetContent(34);
            iconsound.sprite = sp_sound[1];
            sfx.ConfimSound(true);
        }
    }

    private void ChangedValueMusic()
    {
        // Flips 1 to 0; any other stored value becomes 1. The other fields are saved unchanged.
        int music = _setting.MUSIC == 1 ? 0 : 1;
        _setting = GenericSingletonClass<DataManager>.Instance.UpdateSetting(_setting, music, _setting.SOUND, _setting.LANGUAGE,_setting.NAME);
        ConfirmMusicSound();
    }
    private void ChangedValueSound()
    {
        int sound = _setting.SOUND == 1 ? 0 : 1;
        _setting = GenericSingletonClass<DataManager>.Instance.UpdateSetting(_setting, _setting.MUSIC, sound, _setting.LANGUAGE, _setting.NAME);
        ConfirmMusicSound();
    }
    /// <summary>
    /// Stores 1 for this language and saves game data before scene 0 reloads, so progress is kept
    /// and the new language is read at startup.
    /// </summary>
    public void SetLanguageTiengViet()
    {
        PlayerPrefs.SetInt("Language", 1);
        PlayerPrefs.Save();
        GenericSingletonClass<DataManager>.Instance.SaveData();
        SceneManager.LoadScene(0);
    }
    public void SetLanguageEnglish()
    {
        // Same flow as SetLanguageTiengViet, storing 0.
        PlayerPrefs.SetInt("Language", 0);
        PlayerPrefs.Save();
        GenericSingletonClass<DataManager>.Instance.SaveData();
        SceneManager.LoadScene(0);

    }
    public void SetName()
    {
        // The name is saved exactly as typed; nothing here checks it.
        string Name = input_Name.text;
        GenericSingletonClass<DataManager>.Instance.UpdateName(Name);
    }
}
