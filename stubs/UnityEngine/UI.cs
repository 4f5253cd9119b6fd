// Stand-in for Unity's UI (UnityEngine.UI: Graphic, Text, Image, Outline, Button, Toggle, Dropdown),
// its events (UnityEngine.Events) and event triggers (UnityEngine.EventSystems). Unity is not on
// these machines; nothing is drawn: the host prints the values instead.
using System;
using System.Collections.Generic;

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
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
        internal override UnityEventBase Copy()
        {
            var e = (UnityEvent)Activator.CreateInstance(GetType());
            e.listeners.AddRange(listeners);
            return e;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
        internal override UnityEventBase Copy()
        {
            var e = (UnityEvent<T0>)Activator.CreateInstance(GetType());
            e.listeners.AddRange(listeners);
            return e;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public enum EventTriggerType { PointerDown, PointerUp, PointerClick, Drop }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        /// <summary>Not Unity's: runs the entries for one kind of pointer event, as the event system would.</summary>
        public void Fire(EventTriggerType type)
        {
            foreach (var entry in triggers.ToArray())
                if (entry.eventID == type) entry.callback.Invoke(new BaseEventData());
        }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum VerticalWrapMode { Truncate, Overflow }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
        public bool supportRichText = true;
        public VerticalWrapMode verticalOverflow;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Outline : Behaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;

        /// <summary>A change fires onValueChanged.</summary>
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : Events.UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        int current;

        /// <summary>A change fires onValueChanged.</summary>
        public int value
        {
            get { return current; }
            set
            {
                // With no options, the value drops to 0, and if it was not 0 already,
                // onValueChanged fires with 0. Unity's Dropdown ignores a set while it has no
                // options.
                int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (current == v) return;
                current = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>Writes the chosen option into the child Text, as the caption shows it.</summary>
        public void RefreshShownValue()
        {
            // The caption is whichever Text GetComponentInChildren finds under the dropdown. Unity
            // instead writes to the Text held in the Dropdown's captionText field and leaves other
            // texts alone.
            var caption = GetComponentInChildren<Text>();
            if (caption != null && current < options.Count) caption.text = options[current].text;
        }
    }
}
