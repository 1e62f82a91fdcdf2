// Stand-in for the Unity engine: the UI elements the scripts touch.
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// The listeners are what a scene wires: onClick, and pointer down and up as an EventTrigger.
    /// </summary>
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick, onPointerDown, onPointerUp;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Component
    {
        public float value;
    }
}
