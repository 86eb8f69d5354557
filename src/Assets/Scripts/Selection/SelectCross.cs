/*
 * When a left click lands on more than one 2D collider, one of them is picked at random and moved
 * to local z -20 while the others go back to z 0, so overlapping objects take turns in front.
 */
using UnityEngine;

public class SelectCross : MonoBehaviour
{
    RaycastHit2D[] hit;
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ChangedZ();
        }
    }

    private void ChangedZ()
    {
        RaycastHit2D[] hit = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (hit.Length > 1)
        {
            // The int overload of Random.Range excludes its upper bound, so j is always a valid
            // index.
            int j = Random.Range(0, hit.Length);
            for (int i = 0; i < hit.Length; i++)
            {
                GameObject hitObject = hit[i].collider.gameObject;
                Vector3 pos = hitObject.transform.localPosition;
                if (i == j)
                {
                    hitObject.transform.localPosition = new Vector3(pos.x, pos.y, -20);
                }
                else
                {
                    hitObject.transform.localPosition = new Vector3(pos.x, pos.y, 0);
                }
            }
        }
    }

}
