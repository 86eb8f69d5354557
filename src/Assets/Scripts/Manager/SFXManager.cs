/*
 * Plays one-shot effect clips on a shared sound source and mutes music or effects separately.
 * Every PlaySound call is skipped while the effect source is muted or the clip is unassigned.
 */
using UnityEngine;

public class SFXManager : GenericSingletonClass<SFXManager>
{
    public AudioSource music, sound;
    public AudioClip clip_collect_gold;
    public AudioClip clip_collect_gem;
    public AudioClip clip_collect_experience;
    public AudioClip clip_levelup;
    public AudioClip clip_luckywheel;
    public AudioClip clip_cut_tree;
    public AudioClip clip_harvest_field;
    public AudioClip clip_touch_field;
    public AudioClip clip_touch_tree;
    [Header("Animal: index = number in the ID (A1 -> 1)")]
    public AudioClip[] clip_animal;

    /// <summary>
    /// Mutes only the music source, and does nothing when none is assigned.
    /// </summary>
    public void ConfirmMusic(bool mute)
    {
        if (music != null)
            music.mute = mute;
    }

    public void ConfimSound(bool mute)
    {
        if (sound != null)
            sound.mute = mute;
    }

    void PlaySound(AudioClip clip)
    {
        // Muted sources and missing clips return early, so unassigned slots stay silent rather
        // than raising errors.
        if (sound == null || sound.mute || clip == null)
            return;
        sound.PlayOneShot(clip);
    }

    public void PlaySoundCollectGold()
    {
        PlaySound(clip_collect_gold);
    }

    public void PlaySoundCollectGem()
    {
        PlaySound(clip_collect_gem);
    }

    public void PlaySoundCollectExperience()
    {
        PlaySound(clip_collect_experience);
    }

    public void PlaySoundLevelUp()
    {
        PlaySound(clip_levelup);
    }

    public void PlaySoundLuckyWheel()
    {
        PlaySound(clip_luckywheel);
    }

    public void PlaySoundCutTree()
    {
        PlaySound(clip_cut_tree);
    }

    public void PlaySoundHarvestField()
    {
        PlaySound(clip_harvest_field);
    }

    public void PlaySoundTouchField()
    {
        PlaySound(clip_touch_field);
    }

    public void PlaySoundTouchTree()
    {
        PlaySound(clip_touch_tree);
    }

    public void PlaySoundAnimal(string ID)
    {
        int index;
        // The clip index is the number after the first character: "A1" gives 1 and "A12" gives 12.
        // IDs shorter than two characters, non-numeric tails and out-of-range indexes play
        // nothing.
        if (ID == null || ID.Length < 2 || !int.TryParse(ID.Substring(1), out index))
            return;
        if (clip_animal == null || index < 0 || index >= clip_animal.Length)
            return;
        PlaySound(clip_animal[index]);
    }
}
