/*
 * Shows a short-lived popup with an optional product icon and a signed number, slides it to an end
 * point over timeMove seconds, then deactivates it. Each Init method sets the icon and text and
 * then calls Fly. Fly places the popup at the start, cancels any earlier flight and runs BeginFly.
 * BeginFly reads the end position every frame, so a target Transform is followed while it moves.
 * The object's own z is kept throughout.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PoolItem : MonoBehaviour
{
    public SpriteRenderer icon;
    public Text tx_number;
    public float timeMove = 1f;

    public void InitSeed(string ID, Vector3 position, int number)
    {
        ShowIcon(ID);
        ShowNumber("-" + number);
        // Seeds rise 2 units straight up from where they were planted.
        Fly(position, null, position + new Vector3(0, 2, 0));
    }

    public void InitHarvest(string ID, Vector3 position, int number, Transform target)
    {
        ShowIcon(ID);
        ShowNumber("+" + number);
        Fly(position, target, position);
    }

    public void InitStar(Vector3 pos, int exp, Vector3 target)
    {
        ShowNumber("+" + exp);
        Fly(pos, null, target);
    }

    public void InitGold(Vector3 pos, int gold, Vector3 target)
    {
        ShowNumber("+" + gold);
        Fly(pos, null, target);
    }

    public void EffectBuilding(Vector3 position)
    {
        ShowNumber(string.Empty);
        // The start and end are the same, so the popup stays in place for timeMove and then
        // disappears.
        Fly(position, null, position);
    }

    void ShowIcon(string ID)
    {
        if (icon != null)
            icon.sprite = GenericSingletonClass<Configuration>.Instance.GetIconProduct(ID);
    }

    void ShowNumber(string number)
    {
        if (tx_number != null)
            tx_number.text = number;
    }

    void Fly(Vector3 from, Transform target, Vector3 to)
    {
        transform.position = new Vector3(from.x, from.y, transform.position.z);
        // If the popup is reused mid-flight, the old coroutine would otherwise keep writing the
        // position alongside the new one.
        StopAllCoroutines();
        StartCoroutine(BeginFly(from, target, to));
    }

    IEnumerator BeginFly(Vector3 from, Transform target, Vector3 to)
    {
        float time = 0;
        while (time < timeMove)
        {
            yield return null;
            time += Time.deltaTime;
            Vector3 end = target != null ? target.position : to;
            // Clamping stops an overshoot on the last frame: with timeMove 1 and time at 1.02, t
            // is 1, not 1.02.
            float t = Mathf.Clamp01(time / timeMove);
            transform.position = new Vector3(from.x + (end.x - from.x) * t, from.y + (end.y - from.y) * t, transform.position.z);
        }
        gameObject.SetActive(false);
    }
}
