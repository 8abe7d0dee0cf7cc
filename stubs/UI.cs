// Stand-in for Unity's UnityEvents, EventSystems and uGUI (UnityEngine.UI): events, pointer and
// selection handling, and the UI components the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();

        internal UnityEventBase Clone(Func<Delegate, Delegate> remap)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.Select(remap).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToList()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// Here current starts as a ready instance, while in Unity it is null until an EventSystem
        /// component is enabled in a scene.
        /// </summary>
        public static EventSystem current { get; set; } = new EventSystem();
        GameObject selected;
        GameObject hovered;

        public GameObject currentSelectedGameObject => selected;

        public void SetSelectedGameObject(GameObject selection)
        {
            if (selection == selected) return;
            GameObject old = selected;
            selected = selection;
            if (old) Handlers<IDeselectHandler>(old).ForEach(h => h.OnDeselect(new BaseEventData(this)));
            if (selection) Handlers<ISelectHandler>(selection).ForEach(h => h.OnSelect(new BaseEventData(this)));
        }

        static List<T> Handlers<T>(GameObject go) =>
            go.activeInHierarchy ? go.components.OfType<Behaviour>().Where(b => b.isActiveAndEnabled).OfType<T>().ToList() : new List<T>();

        // The nearest object, from go up through its parents, that has a handler of type T.
        static List<T> Bubble<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                List<T> found = Handlers<T>(t.gameObject);
                if (found.Count > 0) return found;
            }
            return new List<T>();
        }

        internal static void Click(GameObject go, PointerEventData.InputButton button)
        {
            // Click also moves Input.mousePosition onto the clicked object, which Unity's event
            // system does not do, so click handlers that read the mouse see that object's
            // position.
            Input.mousePosition = go.transform.position;
            var data = new PointerEventData(current) { button = button };
            Bubble<IPointerClickHandler>(go).ForEach(h => h.OnPointerClick(data));
        }

        internal static void Drag(GameObject go)
        {
            var data = new PointerEventData(current) { button = PointerEventData.InputButton.Left };
            Bubble<IDragHandler>(go).ForEach(h => h.OnDrag(data));
        }

        // Exit goes to the old object and its parents that the new one is not under; enter the other way.
        internal static void Hover(GameObject go)
        {
            var data = new PointerEventData(current);
            List<GameObject> oldChain = Chain(current.hovered), newChain = Chain(go);
            foreach (GameObject g in oldChain.Where(g => !newChain.Contains(g)))
                Handlers<IPointerExitHandler>(g).ForEach(h => h.OnPointerExit(data));
            foreach (GameObject g in newChain.Where(g => !oldChain.Contains(g)))
                Handlers<IPointerEnterHandler>(g).ForEach(h => h.OnPointerEnter(data));
            current.hovered = go;
        }

        static List<GameObject> Chain(GameObject go)
        {
            var chain = new List<GameObject>();
            for (Transform t = go ? go.transform : null; t != null; t = t.parent) chain.Add(t.gameObject);
            return chain;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public void Select() => EventSystem.current.SetSelectedGameObject(gameObject);
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// Unity's Button also ignores a click when it is not interactable, but this stub has no
        /// interactable state, so any left click reaches onClick.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float current;
        /// <summary>
        /// Unity's Slider clamps its value again when minValue or maxValue changes, and it can
        /// round to whole numbers. Here the range fields are plain, and value is clamped only when
        /// it is set.
        /// </summary>
        public float minValue, maxValue = 1;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get => current;
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }

        float current;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        public float value
        {
            get => current;
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    // Position 1 shows the top of the content, 0 the bottom; setting it moves the content and the scrollbar.
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public Scrollbar verticalScrollbar;
        float position = 1;

        public float verticalNormalizedPosition
        {
            get => position;
            set
            {
                position = value;
                if (content != null && viewport != null)
                    content.position = viewport.position + new Vector3(0, (content.sizeDelta.y - viewport.sizeDelta.y) * (0.5f - value), 0);
                if (verticalScrollbar != null) verticalScrollbar.value = value;
            }
        }
    }
}
