// Stand-in of ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the numeric-boundaries extension,
// which keeps the camera's centre within the boundaries the scripts set, after everything has moved it in the frame.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public float TopBoundary = 10;
        public float BottomBoundary = -10;
        public float LeftBoundary = -10;
        public float RightBoundary = 10;

        void LateUpdate()
        {
            Vector3 p = transform.position;
            transform.position = new Vector3(Mathf.Clamp(p.x, LeftBoundary, RightBoundary), Mathf.Clamp(p.y, BottomBoundary, TopBoundary), p.z);
        }
    }
}
