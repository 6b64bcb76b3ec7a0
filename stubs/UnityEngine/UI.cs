// Stand-in for the Unity engine: UI events, widgets, the event trigger and the TextMesh Pro
// widgets that src/ calls. A value set by code or by the host raises onValueChanged when it changes.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new List<Action>();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke() => Array.ForEach(calls.ToArray(), call => call());
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> calls = new List<Action<T>>();
        public void AddListener(Action<T> call) => calls.Add(call);
        public void Invoke(T value) => Array.ForEach(calls.ToArray(), call => call(value));
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>The stand-in's own base of the widgets with a value: a change raises onValueChanged.</summary>
    public abstract class ValueSelectable<T> : Selectable
    {
        public UnityEvent<T> onValueChanged = new UnityEvent<T>();
        T current;
        protected T Value
        {
            get => current;
            set { if (!EqualityComparer<T>.Default.Equals(current, value)) onValueChanged.Invoke(current = value); }
        }
    }

    public class Toggle : ValueSelectable<bool>
    {
        public bool isOn { get => Value; set => Value = value; }
    }

    public class Slider : ValueSelectable<float>
    {
        public float value { get => Value; set => Value = value; }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Pointer-enter and pointer-exit callbacks, which the host fires while the trigger is enabled.</summary>
    public class EventTrigger : Behaviour
    {
        public Events.UnityEvent pointerEnter = new Events.UnityEvent(), pointerExit = new Events.UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    /// <summary>Keeps its value within its options.</summary>
    public class TMP_Dropdown : UnityEngine.UI.ValueSelectable<int>
    {
        public readonly List<string> options = new List<string>();
        public int value
        {
            get => Value;
            set => Value = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
        }
        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options);
        public void RefreshShownValue() { }
    }
}
