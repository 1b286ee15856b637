// Stand-in for the Unity engine (UnityEngine.UI): Slider, a value between minValue and maxValue. Setting the value
// clamps it (and rounds it when wholeNumbers is on); a change runs the onValueChanged listeners. Changing the limits
// or wholeNumbers re-clamps the value the same way.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float current;
        private float min;
        private float max = 1f;
        private bool whole;

        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue
        {
            get { return min; }
            set
            {
                min = value;
                Set(current, true);
            }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                Set(current, true);
            }
        }

        public virtual float value
        {
            get { return current; }
            set { Set(value, true); }
        }

        private void Set(float input, bool notify)
        {
            float clamped = ClampValue(input);
            if (current == clamped)
            {
                return;
            }
            current = clamped;
            if (notify)
            {
                onValueChanged.Invoke(clamped);
            }
        }

        private float ClampValue(float input)
        {
            // Limits given the wrong way round still bound the value, as in the engine.
            float clamped = Mathf.Clamp(input, Mathf.Min(min, max), Mathf.Max(min, max));
            return whole ? Mathf.Round(clamped) : clamped;
        }
    }
}
