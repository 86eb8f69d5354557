/*
 * Moves a truck along DOTween waypoint paths and keeps its trip in a TRUCK record saved through
 * DataManager. GoBuyProduct saves OUTHOUSE with the payout and runs the leave trip (paths 3–5),
 * which chains into the return trip (paths 0–2), which saves INHOUSE on arrival. Each segment
 * shows one StateStruck child. Tapping the parked truck pays out and clears the stored gold and
 * exp.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trucks : MonoBehaviour
{
    public State state;
    public Transform postart;
    public GameObject[] StateStruck;
    public GameObject effect;
    public DOTweenPath[] path;
    public DOTweenPath pathstart;
    public float[] timeMove;
    
    [HideInInspector]
    public TRUCK TRUCK;
    public enum State
    {
        INHOUSE, OUTHOUSE,
    }
    private void Awake()
    {
        TRUCK = GenericSingletonClass<DataManager>.Instance.GetTRUCK();
        // Init retries every second until the level reaches 4, then cancels itself.
        InvokeRepeating("Init", 0, 1);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            StartCoroutine(MoveInHouse());
        }
    }
    void Init()
    {
        if (GenericSingletonClass<GameManager>.Instance.Level < 4)
            return;
        if(GenericSingletonClass<GameManager>.Instance.Level >= 4)
        {
            CancelInvoke();
        }
        // A saved OUTHOUSE means the truck was away, so it resumes with the return trip; STATE
        // stays OUTHOUSE until that trip ends, so the INHOUSE branch below is skipped.
        if (TRUCK.STATE == (int)State.OUTHOUSE)
        {            
            StartStateInHouse();

        }
        if(TRUCK.STATE == (int)State.INHOUSE)
        {
            // A parked truck sits at the second waypoint of path 2, showing child 2 if gold is
            // waiting or child 3 if not.
            transform.position = path[2].wps[1];
            if(TRUCK.GOLD != 0)
            {
                SwitchStateTruck(2);
            }
            else
            {
                SwitchStateTruck(3);
            }
        }
    }
    private void OnMouseDown()
    {
        // Taps are ignored while the camera check passes, the camera reports speed, or a building
        // is being dragged.
        if (GenericSingletonClass<CameraController>.Instance.CheckCamera() || GenericSingletonClass<CameraController>.Instance.GetSpeed() || GenericSingletonClass<MoveBuilding>.Instance.GetIsDrag)
            return;
        if (TRUCK.GOLD != 0 && TRUCK.STATE == (int)State.INHOUSE)
        {
            GenericSingletonClass<GameManager>.Instance.UpdateGold(TRUCK.GOLD);
            GenericSingletonClass<GameManager>.Instance.UpdateExp(TRUCK.EXP);
            GenericSingletonClass<PoolManager>.Instance.EffecGold(transform.position, TRUCK.GOLD);
            GenericSingletonClass<PoolManager>.Instance.EffectStart(transform.position, TRUCK.EXP);
            TRUCK = GenericSingletonClass<DataManager>.Instance.UpdateTruck(TRUCK, 0, 0, (int)State.INHOUSE);
            SwitchStateTruck(3 );
   
        }
    }
    private IEnumerator Effect()
    {
        effect.SetActive(true);
        yield return new WaitForSeconds(2f);
        effect.SetActive(false);
    }
    private void StartStateInHouse()
    {
        StartCoroutine(MoveInHouse());
    }
    private void StateStateOutHouse()
    {
        StartCoroutine(MoveLeaveHouse());
    }
    public IEnumerator MoveInHouse()
    {
        float time = 0;
        SwitchStateTruck(0);
        // Until the Truck key exists, the truck starts at postart and runs pathstart six times
        // faster; for example, timeMove[0] = 12 gives a 2-second segment.
        if(!PlayerPrefs.HasKey("Truck"))
        {
            time = timeMove[0] / 6f;
            transform.position = postart.position;
            transform.DOPath(pathstart.wps.ToArray(), time, PathType.Linear).SetEase(Ease.Linear);
        }
        else
        {
            time = timeMove[0];
            transform.position = path[0].wps[0];
            transform.DOPath(path[0].wps.ToArray(), timeMove[0], PathType.Linear).SetEase(Ease.Linear);
        }
        
        // Each wait equals its tween's duration, so the next segment starts when the previous path
        // ends, snapping to the next path's first waypoint.
        yield return new WaitForSeconds(time);
        SwitchStateTruck(1);
        transform.position = path[1].wps[0];
        transform.DOPath(path[1].wps.ToArray(), timeMove[1], PathType.Linear).SetEase(Ease.Linear);
        yield return new WaitForSeconds(timeMove[1]);
        SwitchStateTruck(2);
        transform.position = path[2].wps[0];
        transform.DOPath(path[2].wps.ToArray(), timeMove[2], PathType.Linear).SetEase(Ease.Linear);
        yield return new WaitForSeconds(timeMove[2]);
        // Arrival keeps the gold and exp saved by GoBuyProduct, for OnMouseDown to pay out later.
        TRUCK = GenericSingletonClass<DataManager>.Instance.UpdateTruck(TRUCK, TRUCK.GOLD, TRUCK.EXP, (int)State.INHOUSE);

    }
    public IEnumerator MoveLeaveHouse()
    {
        SwitchStateTruck(4);
        transform.position = path[3].wps[0];
        transform.DOPath(path[3].wps.ToArray(), timeMove[3], PathType.Linear).SetEase(Ease.Linear);
        yield return new WaitForSeconds(timeMove[3]);
        SwitchStateTruck(5);
        transform.position = path[4].wps[0];
        transform.DOPath(path[4].wps.ToArray(), timeMove[4], PathType.Linear).SetEase(Ease.Linear);
        yield return new WaitForSeconds(timeMove[4]);
        SwitchStateTruck(6);
        transform.position = path[5].wps[0];
        transform.DOPath(path[5].wps.ToArray(), timeMove[5], PathType.Linear).SetEase(Ease.Linear);
        yield return new WaitForSeconds(timeMove[5]);
        StartCoroutine(MoveInHouse());
    }
    void SwitchStateTruck(int index)
    {
        // Only the child at index is shown; an index outside the array hides all of them.
        for (int i = 0; i < StateStruck.Length; i++)
        {
            if (i == index)
                StateStruck[i].SetActive(true);
            else
                StateStruck[i].SetActive(false);
        }
    }
    public void GoBuyProduct(int gold, int exp)
    {
        TRUCK = GenericSingletonClass<DataManager>.Instance.UpdateTruck(TRUCK, gold, exp, (int)State.OUTHOUSE);
        StartCoroutine(MoveLeaveHouse());
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The first time the truck enters the BoxCamera trigger, the camera moves and the Truck
        // key is saved, which also ends the first-run start path in MoveInHouse.
        if(collision.tag == "BoxCamera" &&  !PlayerPrefs.HasKey("Truck"))
        {

            GenericSingletonClass<CameraController>.Instance.Move(7);
            PlayerPrefs.SetString("Truck", "Truck");
            PlayerPrefs.Save();
        }
    }
}
