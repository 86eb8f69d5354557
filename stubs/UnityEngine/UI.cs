// Stand-in of the Unity engine (headless): UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.UI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToList()) c(); }
        internal override UnityEventBase Copy() { var e = (UnityEvent)MemberwiseClone(); e.calls = calls.ToList(); return e; }
    }
    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg) { foreach (var c in calls.ToList()) c(arg); }
        internal override UnityEventBase Copy() { var e = (UnityEvent<T0>)MemberwiseClone(); e.calls = calls.ToList(); return e; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId;
        public Vector2 position, delta, pressPosition;
        public GameObject pointerPress, pointerDrag;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    /// <summary>The scene's event system: RaycastAll finds the UI object that the current touch is on.</summary>
    public class EventSystem
    {
        /// <summary>
        /// This stub always has an event system, so current is never null; in Unity it is null when
        /// the scene has no EventSystem.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        internal static GameObject touched;
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // At most one result is added here, the object stored in touched, and only while the
            // touch is flagged as being on the UI, while Unity's RaycastAll gathers every UI
            // object under the pointer and sorts them.
            if (touched != null && touched.activeInHierarchy && Input.uiTouch) raycastResults.Add(new RaycastResult { gameObject = touched });
        }

        /// <summary>Sends an event to the first object from go up its parents that handles it (as Unity's ExecuteHierarchy).</summary>
        internal static GameObject Execute<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
        {
            for (var t = go?.transform; !(t is null); t = t.parent)
            {
                var handlers = t.gameObject.GetComponents<T>();
                if (handlers.Count == 0) continue;
                foreach (var h in handlers) call(h);
                return t.gameObject;
            }
            return null;
        }
    }

    internal static class Extensions
    {
        internal static List<T> GetComponents<T>(this GameObject go)
            => go.components.OfType<T>().Where(c => !(c is Behaviour b) || (b.enabled && !b.destroyed)).ToList();
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }
    }
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool on;
        public ToggleGroup group;
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (on && group != null)
                    foreach (var other in Engine.Scene().SelectMany(g => g.components.OfType<Toggle>()).Where(t => t != this && t.group == group).ToList())
                        other.isOn = false;
                onValueChanged.Invoke(on);
            }
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!interactable || !isActiveAndEnabled) return;
            if (isOn && group != null && !group.allowSwitchOff) return;
            isOn = !isOn;
        }
    }
    /// <summary>Toggles of one group: turning one on turns the others off.</summary>
    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
    }
    public class InputField : Selectable
    {
        public string text = "";
    }
    public class Slider : Selectable
    {
        public float value;
    }
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }
}
