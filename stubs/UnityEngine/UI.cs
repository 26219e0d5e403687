// Stands in for the Unity engine: the UI controls and the event system that the scripts use.
using System;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current;

        // Host side: the listeners that the scene wires, called when the value changes.
        public Action<float> onValueChanged;

        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        // Host side: set by the host, as is the object a click selects.
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
    }
}
