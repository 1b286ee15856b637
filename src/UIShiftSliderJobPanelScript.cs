/*
 * Stacks registered RectTransforms vertically. Each frame, every entry's y moves at SlideSpeed
 * toward a target derived from its list index, so adding or removing entries makes the rest glide
 * to their new slots.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class UIShiftSliderJobPanelScript : MonoBehaviour
{
    [SerializeField]
    public Transform Transform;
    public List<SliderStruct> SliderStructs = new List<SliderStruct>();

    [SerializeField]
    public float Height = 400 / 8.0f;
    [SerializeField]
    public float Abs = 5.0f / 2.0f;
    [SerializeField]
    public float SlideSpeed = 50.0f;

    public void AddRectTransform(RectTransform rectTransform)
    {
        for (int i = 0; i < SliderStructs.Count; i++)
        {
            // Registering the same RectTransform twice is ignored, keeping one entry per
            // transform.
            if (SliderStructs[i].RectTransform == rectTransform)
            {
                return;
            }
        }

        // New entries start at y 600 and slide down to their slot. x stays 0 because only y is
        // ever changed.
        SliderStruct sliderStruct = new SliderStruct()
        {
            RectTransform = rectTransform,
            CurrentPosition = new Vector2(0, 600)
        };
        SliderStructs.Add(sliderStruct);
    }

    public void RemoveRectTransform(RectTransform rectTransform)
    {
        for (int i = 0; i < SliderStructs.Count; i++)
        {
            if (SliderStructs[i].RectTransform == rectTransform)
            {
                SliderStructs.RemoveAt(i);
                return;
            }
        }
    }

    void Update()
    {
        for (int i = 0; i < SliderStructs.Count; i++)
        {
            
            // Slot spacing is Height plus Abs; with the defaults 50 and 2.5, index 2 targets 105.
            // Removing an entry lowers every later index, so those entries slide down by 52.5
            // each.
            float targetY = (i * Height) + (i * Abs);
            Vector2 current = SliderStructs[i].CurrentPosition;

            if (current.y < targetY)
            {
                // Steps are clamped to the target so the entry never overshoots. At 50 units per
                // second, a new entry at index 0 needs 12 s to fall from 600.
                current.y += Time.deltaTime * SlideSpeed;

                if (current.y > targetY)
                {
                    current.y = targetY;
                }
            }
            else if (current.y > targetY)
            {
                current.y -= Time.deltaTime * SlideSpeed;

                if (current.y < targetY)
                {
                    current.y = targetY;
                }
            }
            // SliderStruct is a class, so writing through the list element updates the stored
            // entry.
            SliderStructs[i].CurrentPosition = current;
            SliderStructs[i].RectTransform.anchoredPosition = current;
        }
    }

    public partial class SliderStruct
    {
        public RectTransform RectTransform;
        public Vector2 CurrentPosition;
    }
}
