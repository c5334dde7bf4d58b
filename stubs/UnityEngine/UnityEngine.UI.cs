// Stand-in for Unity's UI module (UnityEngine.UI), part of the engine that can't be had here: the
// images, texts, buttons and toggle that the game's scripts colour, fill and read.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Button : Behaviour
    {
        /// <summary>The button's own graphic, the Image on its object.</summary>
        public Image image => GetComponent<Image>();
    }

    public class Toggle : Behaviour
    {
        bool on = true;

        /// <summary>What the scene wires to the toggle; called when isOn changes.</summary>
        public Action<bool> onValueChanged;

        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged?.Invoke(value);
                }
            }
        }
    }
}
