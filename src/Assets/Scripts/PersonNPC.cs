/*
 * Drives one visiting NPC through arriving, staying and leaving. MoveInHouse walks DOTween paths
 * taken from NPCManager, then asks NPCManager for a random request. The request's callback saves
 * the NPC record with STATE 1, and MoveInHouse then starts ConfirmInHouse, which alternates
 * wandering between idle points and playing trade animations through Invoke. Clicking an NPC in
 * that state opens NPCManager's trade panel. The result methods either take items from storage and
 * pay gold, or give up; both cancel the idle loop and start MoveLeaveHouse, which saves STATE 0
 * and walks the exit paths.
 */
using Spine;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PersonNPC : MonoBehaviour
{
    /// <summary>
    /// Movement phase. MoveInHouse starts only from None, and MoveLeaveHouse returns the NPC to
    /// None.
    /// </summary>
    public State state;
    public string ID;
    public MeshRenderer mesh;
    [SpineAnimation]
    public string[] NameAnimationGiaoDich;
    [SpineAnimation]
    public string NameAnimationMove;
    [SpineAnimation]
    public string NameAnimationComplete, NameAnimationFailed;
    /// <summary>
    /// Base seconds for the long path legs. The first-ever arrival and the first leaving leg use a
    /// sixth of it.
    /// </summary>
    public float TimeMove = 60;
    public Transform postart;
    public DOTweenPath pathstart;
    private DOTweenPath pathon, pathon1;
    private DOTweenPath pathoff, pathoff1;
    private NPCManager npcmanager;
    private Animator animator;
    private Tween tween;
    [HideInInspector]
    public NPC npc;
    private bool IsGiaoDich;
    private Vector3 localScale;
    /// <summary>
    /// Set in Awake to UpdateDataNPC and handed to NPCManager.RandomProduct.
    /// </summary>
    private System.Action<string, int, int> callback;

    public enum State
    {
        None = 0,
        MoveInHouse1 = 1,
        MoveInHouse2 = 2,
        InHouse = 3,
        MoveLeaveHouse1 = 4,
        MoveLeaveHouse2 = 5
    }

    private void Awake()
    {
        localScale = transform.localScale;
        animator = GetComponent<Animator>();
        callback += UpdateDataNPC;
    }

    void Start()
    {
        npcmanager = GenericSingletonClass<NPCManager>.Instance;
        pathon = GenericSingletonClass<NPCManager>.Instance.npcpathon;
        pathon1 = GenericSingletonClass<NPCManager>.Instance.npcpathon1;
        pathoff = GenericSingletonClass<NPCManager>.Instance.npcpathoff;
        pathoff1 = GenericSingletonClass<NPCManager>.Instance.npcpathoff1;
    }

    // Update is called once per frame
    void Update()
    {
        // Lower objects draw in front: the sorting order is 2 minus the truncated y, so y 3.7
        // gives -1.
        mesh.sortingOrder = -(int)this.transform.position.y + 2;
        if (Input.GetKeyDown(KeyCode.A))
        {
            StartCoroutine(MoveInHouse());
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            StartCoroutine(MoveLeaveHouse());
        }
    }

    public void Init(NPC _npc, string _position)
    {
        npc = _npc;
        ID = npc.ID;
        // A record with STATE 1 is restored inside the house at a random idle point and resumes
        // idling. Any other record waits at the first waypoint of the arrival path.
        if (npc.STATE == 1)
        {
            transform.position = GenericSingletonClass<NPCManager>.Instance.RandomPositionIdle();
            state = State.InHouse;
            ConfirmInHouse();
        }
        else
        {
            transform.position = GenericSingletonClass<NPCManager>.Instance.npcpathon.wps.ToArray()[0];
        }
    }

    private void OnMouseUp()
    {
        // Clicks are ignored while CameraController's checks report true or MoveBuilding is
        // dragging. The interstitial ad call comes before the dialog.
        if (GenericSingletonClass<CameraController>.Instance.CheckCamera() ||
         GenericSingletonClass<CameraController>.Instance.GetSpeed() || GenericSingletonClass<MoveBuilding>.Instance.GetIsDrag)
             return;
        GenericSingletonClass<AdsManager>.Instance.Interstitia();  
        if (npc.STATE == 1)  
           npcmanager.BuyProductToNPC(this);
    }
    public IEnumerator MoveInHouse()
    {
        // Returns at once unless the NPC is outside and idle, so overlapping calls do not restart
        // the walk.
        if (state != State.None) yield break;
        float time = 0;
        state = State.MoveInHouse1;
        ChangeFlipNPC(1);
        animator.Play(NameAnimationMove);
        // Until the NPC key is saved, arrival starts from postart along pathstart at a sixth of
        // TimeMove. The key is written when the NPC first touches the BoxCamera trigger.
        if (!PlayerPrefs.HasKey("NPC"))
        {
            time = TimeMove / 6;
            transform.position = postart.position;
            transform.DOPath(pathstart.wps.ToArray(), time, PathType.Linear, PathMode.Ignore).SetEase(Ease.Linear);
        }
        else
        {
            time = TimeMove;
            transform.position = pathon.wps.ToArray()[0];
            transform.DOPath(pathon.wps.ToArray(), TimeMove, PathType.Linear, PathMode.Ignore).SetEase(Ease.Linear);
        }
        yield return new WaitForSeconds(time);
        ChangeFlipNPC(-1);
        // The second leg takes a fixed 8 seconds, with the sprite flipped.
        transform.DOPath(pathon1.wps.ToArray(), 8, PathType.Linear, PathMode.Ignore).SetEase(Ease.Linear);
        yield return new WaitForSeconds(8);
        state = State.InHouse;
        // The request is generated on reaching the house. Its callback stores the request with
        // STATE 1, which makes the NPC clickable.
        GenericSingletonClass<NPCManager>.Instance.RandomProduct(callback);
        animator.Play(NameAnimationMove);
        transform.DOMove(npcmanager.RandomPositionIdle(), 2f);
        yield return new WaitForSeconds(2f);
        ConfirmInHouse();
    }

    IEnumerator MoveLeaveHouse()
    {

        // Saves STATE 0 and the current position before walking off, so clicks no longer open the
        // trade panel.
        npc = GenericSingletonClass<DataManager>.Instance.UpdateNPC(npc,0,transform.position.ToString());
        state = State.MoveLeaveHouse1;
        ChangeFlipNPC(1);
        animator.Play(NameAnimationMove);
        transform.DOPath(pathoff.wps.ToArray(), TimeMove / 6, PathType.Linear, PathMode.Ignore).SetEase(Ease.Linear);
        yield return new WaitForSeconds(TimeMove / 6);
        ChangeFlipNPC(-1);
        transform.DOPath(pathoff1.wps.ToArray(), TimeMove, PathType.Linear, PathMode.Ignore).SetEase(Ease.Linear);
        yield return new WaitForSeconds(TimeMove);
        state = State.None;
    }

    /// <summary>
    /// Each call schedules the next one through Invoke. Half the time the NPC faces and walks to an
    /// idle point over 4 seconds; otherwise it plays a random trade animation for 30 seconds. A
    /// target equal to the current position is re-rolled once.
    /// </summary>
    public void ConfirmInHouse()
    {
        int v = UnityEngine.Random.Range(0, 100);
        if (v < 50)
        {
            animator.Play(NameAnimationMove);
            Vector3 pos = GenericSingletonClass<NPCManager>.Instance.RandomPositionIdle();
            if (pos == transform.position)
            {
                pos = GenericSingletonClass<NPCManager>.Instance.RandomPositionIdle();
            }
            float scale = 0;
            // Sets the facing by the sign of the x scale: positive when the target lies to the
            // left, negative otherwise.
            if (pos.x < transform.position.x)
            {
                scale = 1;
            }
            else
            {
                scale = -1;
            }
            transform.localScale = new Vector3(scale * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            transform.DOMove(pos, 4f);
            Invoke("ConfirmInHouse", 4);
        }
        else
        {
            animator.Play(NameAnimationGiaoDich[UnityEngine.Random.Range(0, NameAnimationGiaoDich.Length)]);
            Invoke("ConfirmInHouse", 30);
        }
    }


    public void GiaoDichThanhCong()
    {
        Debug.Log("Giao dich thanh cong, nhận thêm vàng và trừ số lượng vật phẩm trong kho đi ");

        // If storage cannot remove the requested number, a message is shown and the NPC stays.
        // Gold is paid and the NPC sent away only when the removal succeeds.
        if (!GenericSingletonClass<DataManager>.Instance.UpdateCenterStorage(npc.IDN, -npc.NUMBER))
        {
            GenericSingletonClass<UIController>.Instance.ShowDialog(GenericSingletonClass<DataManager>.Instance.GetContent(24));
            return;
        }
        // Stops the pending ConfirmInHouse so the idle loop does not run during departure.
        CancelInvoke();
        GenericSingletonClass<GameManager>.Instance.UpdateGold(npc.GOLD);
        GenericSingletonClass<PoolManager>.Instance.EffecGold(transform.position, npc.GOLD);
        GenericSingletonClass<PoolManager>.Instance.EffectSeed(npc.IDN, transform.position,npc.NUMBER);
        StartCoroutine(MoveLeaveHouse());
    }
    public void GiaoDichThatBai()
    {
        CancelInvoke();
        Debug.Log("giao dich that bai");
        StartCoroutine(MoveLeaveHouse());
    }
    void ChangeFlipNPC(int x)
    {
        // Keeps the scale's magnitude and takes its sign from x, which is 1 or -1.
        transform.localScale = new Vector3(x * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
    }

    private void UpdateDataNPC(string ID,int Number,int Gold)
    {
        npc = GenericSingletonClass<DataManager>.Instance.UpdateNPC(npc,1,transform.position.ToString(), ID, Number, Gold);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The first contact with the BoxCamera trigger moves the camera and saves the NPC key, so
        // later arrivals use the regular pathon route.
        if (collision.tag == "BoxCamera" && !PlayerPrefs.HasKey("NPC"))
        {
            GenericSingletonClass<CameraController>.Instance.Move(16);
            PlayerPrefs.SetString("NPC", "NPC");
            PlayerPrefs.Save();
        }
    }
}
