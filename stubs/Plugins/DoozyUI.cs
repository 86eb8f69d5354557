// Stand-in of DoozyUI (UI animation plug-in): the scripts import its namespace; the scene's panels are its
// UIElements, which are loaded active (so the scripts' Start finds their children) and hide at start.
using UnityEngine;

namespace DoozyUI
{
    public class UIElement : MonoBehaviour
    {
        public bool startHidden = true;

        void Start()
        {
            if (startHidden)
                gameObject.SetActive(false);
        }
    }
}
