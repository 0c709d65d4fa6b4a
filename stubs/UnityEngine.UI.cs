// Stand-in for Unity's UI package (UnityEngine.UI) and its events (UnityEngine.Events, UnityEngine.EventSystems,
// UnityEditor.Events): only the members the scripts call, and the Inspector's persistent listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // listeners wired in the Inspector: kept by Instantiate and pointed at the copy
        // (an argument set in the Inspector, if any, is passed instead of the event's)
        internal List<(Object target, MethodInfo method, Object argument)> persistent = new List<(Object, MethodInfo, Object)>();
        internal UnityEventBase copy(Dictionary<Object, Object> map)
        {
            var e = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var (target, method, argument) in persistent)
                e.persistent.Add((map.TryGetValue(target, out Object t) ? t : target, method,
                    argument != null && map.TryGetValue(argument, out Object a) ? a : argument));
            return e;
        }
        protected void invoke_persistent(object[] args)
        {
            foreach (var (target, method, argument) in persistent.ToArray())
                if (target) method.Invoke(target, method.GetParameters().Length == 0 ? null : argument != null ? new object[] { argument } : args);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke()
        {
            invoke_persistent(null);
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0)
        {
            invoke_persistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEventBase unityEvent, UnityAction call) { add(unityEvent, call); }
        public static void AddPersistentListener<T0>(UnityEventBase unityEvent, UnityAction<T0> call) { add(unityEvent, call); }
        public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call) { add(unityEvent, call); }
        public static void AddObjectPersistentListener<T>(UnityEventBase unityEvent, UnityAction<T> call, T argument) where T : UnityEngine.Object { add(unityEvent, call, argument); }
        static void add(UnityEventBase unityEvent, Delegate call, UnityEngine.Object argument = null) { unityEvent.persistent.Add(((UnityEngine.Object)call.Target, call.Method, argument)); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    /// <summary>
    /// Built with no arguments in this stub; Unity's PointerEventData constructor takes the
    /// EventSystem.
    /// </summary>
    public class PointerEventData : BaseEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface ISelectHandler { void OnSelect(BaseEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1;
        public bool fillClockwise = true;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 25;
        public float preferredHeight { get { return Layout.height(text, rectTransform.sizeDelta.x, fontSize); } }
    }

    public class Selectable : MonoBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Gives the Image on the button's own object in this stub; Unity's Selectable.image
        /// returns the target graphic set on the button, which may sit on another object or be
        /// none.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    // what InputField and TMP_InputField share: the text and its events
    public class InputBase : Selectable
    {
        [SerializeField] string m_Text = string.Empty;
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public string text
        {
            get { return m_Text; }
            set { value = value ?? string.Empty; if (m_Text == value) return; m_Text = value; onValueChanged.Invoke(value); }
        }
    }

    public class InputField : InputBase { }

    public class ScrollRect : MonoBehaviour
    {
        public bool vertical = true;
        /// <summary>
        /// Only a stored number in this stub; in Unity setting it scrolls the content, and reading
        /// it is worked out from where the content stands.
        /// </summary>
        public float verticalNormalizedPosition = 1;
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public float minValue = 0, maxValue = 1;
        [SerializeField] float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Math.Min(Math.Max(value, minValue), maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class LayoutElement : MonoBehaviour
    {
        public float minHeight;
    }

    // a plain estimate of a text's size: its lines at the width it is given
    public static class Layout
    {
        public static float height(string text, float width, int fontSize)
        {
            if (string.IsNullOrEmpty(text)) return 0;
            int perLine = Math.Max(1, (int)((width > 0 ? width : 400) / (fontSize * 0.5f)));
            int lines = 0;
            foreach (string line in plain(text).Split('\n')) lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
            return lines * fontSize * 1.2f;
        }
        public static float width(string text, int fontSize)
        {
            float widest = 0;
            foreach (string line in plain(text).Split('\n')) widest = Math.Max(widest, line.Length * fontSize * 0.5f);
            return widest;
        }
        static string plain(string text) { return System.Text.RegularExpressions.Regex.Replace(text, "<.*?>", string.Empty); }
    }
}
