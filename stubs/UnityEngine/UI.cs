// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners are kept as copied by Instantiate (like persistent calls of a prefab).</summary>
    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
        /// <summary>
        /// This stub clears every listener, whereas Unity removes only the listeners added from
        /// script and keeps the persistent ones.
        /// </summary>
        public void RemoveAllListeners() => listeners.Clear();
        internal UnityEventBase Clone()
        {
            var c = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            c.listeners.AddRange(listeners);
            return c;
        }
        /// <summary>Like the event system, an exception in a listener is logged and the rest still run.</summary>
        protected void InvokeAll(Action<Delegate> call)
        {
            foreach (var l in listeners.ToArray())
            {
                try { call(l); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => InvokeAll(l => ((UnityAction)l)());
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => InvokeAll(l => ((UnityAction<T0>)l)(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public int pixelDragThreshold = 5;
        void OnEnable() { if (current == null) current = this; }
        void OnDisable() { if (current == this) current = null; }
    }
}

namespace UnityEngine.SocialPlatforms { internal static class Placeholder { } }

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get => m_Color; set => m_Color = value; }
        /// <summary>The alpha a CrossFadeAlpha fades to (the colour is left alone, as in Unity).</summary>
        public float crossFadeAlpha { get; private set; } = 1f;
        public RectTransform rectTransform => (RectTransform)transform;
        /// <summary>
        /// duration and ignoreTimeScale are ignored and the alpha is set at once, whereas Unity
        /// fades the canvas renderer's alpha over the duration.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => crossFadeAlpha = alpha;
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        public string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        /// <summary>Setting a new value runs the listeners; turning one on turns the others of its group off.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && group != null)
                    foreach (var other in Engine.FindObjects(typeof(Toggle)).Cast<Toggle>().ToArray())
                        if (other != this && other.group == group && other.m_IsOn) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }
    public class ToggleGroup : UIBehaviour { }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_Value, m_MinValue, m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; this.value = m_Value; } }
        /// <summary>Kept within minValue..maxValue (whole when wholeNumbers); a change runs the listeners.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                var v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_WholeNumbers) v = Mathf.Round(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value, m_Size = 0.2f;
        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
        /// <summary>
        /// Empty here; in Unity it ends editing of the field.
        /// </summary>
        public void DeactivateInputField() { }
    }
}
