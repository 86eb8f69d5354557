/*
 * Spins a wheel by rotating its transform every frame at speed times direction. OnSpin only does
 * anything after CheckCircle has enabled it; it resets direction, decay and speed, then starts a
 * coroutine that slows the wheel in timed steps. Once the speed reaches zero, the coroutine maps
 * the final z angle to a segment index and passes it to the wheel controller's Bonus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ItemCircle : MonoBehaviour
{
    Vector3 mousePointStart;
    public float speed;
    float direction;
    bool isspin;
    /// <summary>
    /// Decay step for the spin; it grows by 2 on every tick, so the slowdown speeds up as the spin
    /// goes on.
    /// </summary>
    float decrease = 0.5f;

    public void OnSpin()
    {
        if (!isspin)
        {
            return;
        }
        direction = -1;
        decrease = 0.5f;
        speed = 50;
        StartCoroutine(CountDown());
    }

    private void ConfirmDirection()
    {
        Vector3 tmp = Input.mousePosition - mousePointStart;
        var transformLocal = transform.localEulerAngles;
        float absX = Mathf.Abs(tmp.x);
        float absY = Mathf.Abs(tmp.y);
        if (tmp.x > 0)
        {
            transform.localEulerAngles = new Vector3(0, 0, transformLocal.z - absX / 10);
            direction = -1;
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, 0, transformLocal.z + absX / 10);
            direction = 1;
        }
        mousePointStart = Input.mousePosition;
    }

    IEnumerator CountDown()
    {
        // The tick interval is chosen once per spin. Random.Range with ints excludes 20, so 10..19
        // gives 1.0 to 1.9 seconds between speed drops.
        float time = 0.1f * Random.Range(10, 20);
        SFXManager.Instance.PlaySoundLuckyWheel();
        Luckywheel.Instance.BeginSpin();
        while (speed  > 0f)
        {
            yield return new WaitForSeconds(time);
            // Starting from 50 with decrease at 0.5, the ticks subtract 2.5, 4.5, 6.5, 8.5, 10.5
            // and 12.5, leaving 5. The seventh tick subtracts 14.5 and the speed is clamped to 0,
            // so a spin always lasts seven ticks.
            decrease += 2;
            speed -= decrease;
            if(speed < 0)
            {
                speed = 0;
            }
        }
        Debug.Log("xong het roi");
        ConfirmProduct();
    }

    public void CheckCircle(bool _ispin)
    {
        isspin = _ispin;
    }

    void Update()
    {
        // The rate is 10 × speed degrees per second, so 500 at the start of a spin. With direction
        // -1 the z angle decreases.
        transform.Rotate(new Vector3(0, 0, 10) * speed * direction * Time.deltaTime);
    }

    void ConfirmProduct()
    {
        // Segments are 30 degrees wide and centred on multiples of 30. Adding 15 before dividing
        // shifts the boundaries, so z in 0..14.99 gives 0, 15..44.99 gives 1, and 345..359.99
        // gives 12.
        Debug.Log(transform.localEulerAngles.z + "  " + (int)((transform.localEulerAngles.z + 15) / 30));
        Luckywheel.Instance.Bonus((int)((transform.localEulerAngles.z + 15) / 30));
    }

}
