// Stand-in of iTween: MoveTo moves a GameObject's transform to a position over a time,
// advancing with the engine stand-in's frames (iTween's default ease, easeOutExpo).
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    static readonly List<iTween> moves = new List<iTween>();

    Transform target;
    Vector3 start, end;
    float time, elapsed;

    static iTween()
    {
        EngineLoop.LateFrame += Step;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        // A new move replaces the one still running on the same object.
        moves.RemoveAll(m => ReferenceEquals(m.target, target.transform));
        moves.Add(new iTween { target = target.transform, start = target.transform.position, end = position, time = time });
    }

    static void Step()
    {
        foreach (var move in moves.ToArray())
        {
            if (move.target == null)
            {
                moves.Remove(move);
                continue;
            }
            move.elapsed += Time.deltaTime;
            float t = move.time > 0 ? move.elapsed / move.time : 1f;
            if (t >= 1f)
            {
                move.target.position = move.end;
                moves.Remove(move);
                continue;
            }
            float eased = 1f - (float)System.Math.Pow(2, -10 * t);
            move.target.position = move.start + (move.end - move.start) * eased;
        }
    }
}
