/*
 * Each frame, sorting order grows as height falls, so lower trucks draw in front.
 */
using UnityEngine;

public class TruckPosAuto : MonoBehaviour
{
    MeshRenderer mesh;
    void Start()
    {
        mesh = GetComponent<MeshRenderer>();
    }
    void Update()
    {
        mesh.sortingOrder = -(int)transform.position.y + 2;
    }
}
