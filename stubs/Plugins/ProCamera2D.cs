// Stand-in of ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the numeric-boundaries extension,
// which here only keeps the boundaries the scripts set and read.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public float TopBoundary = 10;
        public float BottomBoundary = -10;
        public float LeftBoundary = -10;
        public float RightBoundary = 10;
    }
}
