// Stand-in for the Unity engine (not Unity's own code): the UI components the game's scripts use.
using System;

namespace UnityEngine.UI {
    /// <summary>
    /// A line of text on screen.
    /// </summary>
    public class Text : MonoBehaviour {
        public string text = "";
    }

    /// <summary>
    /// A bar whose value stays between minValue and maxValue.
    /// </summary>
    public class Slider : MonoBehaviour {
        public float minValue;
        public float maxValue = 1;
        float current;

        public float value {
            get => current;
            set => current = Math.Clamp(value, minValue, maxValue);
        }
    }
}
