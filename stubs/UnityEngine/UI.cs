// Stand-in for the Unity engine (not Unity's code): UI texts, images, buttons, events and the event system.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();

        // A click: the event system selects the button, then its listeners run.
        public void Click()
        {
            EventSystem.current.currentSelectedGameObject = gameObject;
            onClick.Invoke();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}
