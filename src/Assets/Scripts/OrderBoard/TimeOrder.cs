/*
 * Refreshes a label every second, starting at once, with the remaining time from its TimeSet.
 */
using UnityEngine;
using UnityEngine.UI;
public class TimeOrder : MonoBehaviour
{
    public Text tx_time;
    public TimeSet timeset;
    void Start()
    {
        InvokeRepeating("CountDown", 0, 1f);
    }

    void CountDown()
    {
        tx_time.text = timeset.Remaining();
    }
}
