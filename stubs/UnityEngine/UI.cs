// Stand-in for the Unity engine's UI and events (UnityEngine.UI, UnityEngine.Events): Text, Image,
// Button and its onClick event.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum VerticalWrapMode
    {
        Truncate,
        Overflow
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
        public VerticalWrapMode verticalOverflow;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Unlike Unity's UnityEvent, this has no RemoveListener, so a listener stays for the event's
    /// whole life.
    /// </summary>
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }
}
