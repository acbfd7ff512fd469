// Stand-in for Unity's UI (UGUI) and events (not the real UnityEngine.UI): images, texts, buttons, toggles and
// toggle groups, with the members the game's scripts use. Nothing is drawn; the host's "show" prints their state.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> m_lstListeners = new List<Action>();

        public void AddListener(Action call) { m_lstListeners.Add(call); }
        public void Invoke() { foreach (Action a in m_lstListeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        private readonly List<Action<T0>> m_lstListeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call) { m_lstListeners.Add(call); }
        public void Invoke(T0 arg) { foreach (Action<T0> a in m_lstListeners.ToArray()) a(arg); }
    }
}

namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which resizes the image's RectTransform to the
        /// sprite's native size.
        /// </summary>
        public void SetNativeSize() { }

        internal override string State() { return sprite ? sprite.name : ""; }
    }

    public class Text : Behaviour
    {
        public string text = "";

        internal override string State() { return "\"" + text + "\""; }
    }

    public class Selectable : Behaviour
    {
        public Image image;
        public SpriteState spriteState;
    }

    public class Button : Selectable
    {
        [NonSerialized] public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class ToggleGroup : Behaviour
    {
        internal readonly List<Toggle> m_lstToggles = new List<Toggle>();
    }

    public class Toggle : Selectable
    {
        [NonSerialized] public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();
        private bool m_bIsOn;
        private ToggleGroup m_clsGroup;

        public ToggleGroup group
        {
            get { return m_clsGroup; }
            set
            {
                if (m_clsGroup) m_clsGroup.m_lstToggles.Remove(this);
                m_clsGroup = value;
                if (m_clsGroup) m_clsGroup.m_lstToggles.Add(this);
            }
        }

        public bool isOn
        {
            get { return m_bIsOn; }
            // Here a grouped toggle can always be switched off, leaving none on, unlike Unity,
            // where a group that disallows switch-off keeps its last toggle on.
            set
            {
                if (m_bIsOn == value) return;
                m_bIsOn = value;
                if (value && m_clsGroup)
                {
                    foreach (Toggle t in m_clsGroup.m_lstToggles.ToArray())
                    {
                        if (t != this) t.isOn = false;
                    }
                }
                onValueChanged.Invoke(value);
            }
        }

        internal override string State() { return m_bIsOn ? "on" : "off"; }
    }
}
