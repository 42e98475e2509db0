// A stand-in for the Unity engine's UI: texts, sliders and the canvas scaler.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color32 color = new Color32(50, 50, 50, 255);
    }

    /// <summary>No range clamp: the scripts clamp.</summary>
    public class Slider : Behaviour
    {
        float current;

        public readonly SliderEvent onValueChanged = new SliderEvent();

        /// <summary>A change calls the listeners with the new value.</summary>
        public float value
        {
            get => current;
            set
            {
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> call) => listeners.Add(call);

            internal void Invoke(float value)
            {
                foreach (Action<float> call in listeners.ToArray())
                {
                    call(value);
                }
            }
        }
    }

    public class CanvasScaler : Behaviour
    {
        public float dynamicPixelsPerUnit = 1;
    }
}

// The scripts only name this namespace; a namespace needs a type to be seen from another assembly.
namespace UnityEngine.EventSystems
{
    internal static class Named { }
}
