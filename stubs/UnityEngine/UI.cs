// Stand-in for the Unity engine (not Unity's code): UI components, events, the event system and
// scene loading, plus namespaces that the scripts import without using.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>
        /// Sizes the rect to the sprite's pixels.
        /// </summary>
        public void SetNativeSize()
        {
            RectTransform rect = transform as RectTransform;
            if (sprite != null && rect != null)
            {
                rect.sizeDelta = sprite.size;
            }
        }
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Font font;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool on;

        /// <summary>
        /// A change tells the listeners.
        /// </summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Passes clicks to UI controls while it is enabled.
    /// </summary>
    public class EventSystem : Behaviour
    {
        /// <summary>
        /// Host only: a click on a button, or on a toggle (which flips it), as a touch on the screen
        /// would give. False when the control is missing or inactive, or no enabled event system
        /// is in the scene.
        /// </summary>
        public static bool Click(GameObject target)
        {
            bool ready = false;
            foreach (GameObject go in Engine.ActiveObjects())
            {
                EventSystem system = go.GetComponent<EventSystem>();
                ready |= system != null && system.enabled;
            }
            if (!ready || target == null || !target.activeInHierarchy)
            {
                return false;
            }
            UI.Button button = target.GetComponent<UI.Button>();
            UI.Toggle toggle = target.GetComponent<UI.Toggle>();
            if (button != null && button.enabled)
            {
                Engine.Invoke(button.onClick.Invoke);
                return true;
            }
            if (toggle != null && toggle.enabled)
            {
                Engine.Invoke(() => toggle.isOn = !toggle.isOn);
                return true;
            }
            return false;
        }
    }
}

namespace UnityEngine.EventSystems.Tutorial
{
    /// <summary>
    /// Imported by some scripts and never used.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Imported by the start screen and never used.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene replaces the objects not kept by DontDestroyOnLoad at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
