/*
 * Plays the harvest Spine animation once on track 1 each time the object is enabled, then replays
 * it on a timer whose first delay (5–20 s) and repeat interval (30–50 s) are picked randomly per
 * instance in Awake.
 */
using Spine.Unity;
using UnityEngine;

public class FieldAnimation : MonoBehaviour
{
    [SpineAnimation]
    public string AnimationHarvest;
    SkeletonAnimation skeleton;
    float floatrandomrepeat;
    float floatrandomstart;
    void Awake()
    {
        skeleton = GetComponent<SkeletonAnimation>();
        floatrandomrepeat = UnityEngine.Random.Range(30, 50);
        floatrandomstart = UnityEngine.Random.Range(5, 20);
    }
    void OnEnable()
    {
        skeleton.AnimationState.SetAnimation(1, AnimationHarvest, false);
    }
    void Start()
    {
        InvokeRepeating("Repeat", floatrandomstart, floatrandomrepeat);
    }
    void Repeat()
    {
        skeleton.AnimationState.SetAnimation(1, AnimationHarvest, false);
    }
}
