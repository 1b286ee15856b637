using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small shared helpers: stepping values towards a target, collecting renderers and colliders of a
/// hierarchy, comparing colors, and the Want* pairs that keep a wanted (edited, sent to the server)
/// and a current (committed) value side by side.
/// </summary>
public static class Tools
{
    #region Values

    /// <summary>
    /// Moves current towards want by at most step; reaches want exactly once it is closer than step.
    /// </summary>
    public static float NearToValue(float current, float want, float step)
    {
        if (current < want)
        {
            current += step;
            return current > want ? want : current;
        }
        if (current > want)
        {
            current -= step;
            return current < want ? want : current;
        }
        return current;
    }

    /// <summary>
    /// Moves current towards want by a share (factor) of the distance left, so it slows down near
    /// the target; snaps to want once the rest is negligible.
    /// </summary>
    public static float NearToValueAsync(float current, float want, float factor)
    {
        float next = current + (want - current) * Mathf.Clamp01(factor);
        if (Mathf.Abs(want - next) < 0.0001f)
        {
            return want;
        }
        return next;
    }

    /// <summary>
    /// The index after (or before) index in list, wrapping round at both ends.
    /// </summary>
    public static int GetNextMemeberOfListRepeat<T>(List<T> list, int index, bool isNext)
    {
        if (list == null || list.Count == 0)
        {
            return 0;
        }
        int next = index + (isNext ? 1 : -1);
        if (next >= list.Count)
        {
            return 0;
        }
        if (next < 0)
        {
            return list.Count - 1;
        }
        return next;
    }

    /// <summary>
    /// An age in years for display: never negative, cut to two decimals.
    /// </summary>
    public static float FormatAge(float age)
    {
        if (age <= 0f)
        {
            return 0f;
        }
        return (float)Math.Floor(age * 100f) / 100f;
    }

    public static bool CompColor32(Color32 a, Color32 b)
    {
        return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
    }

    public static string GetVectorString(Vector3 v)
    {
        return "(" + v.x.ToString("0.###") + ", " + v.y.ToString("0.###") + ", " + v.z.ToString("0.###") + ")";
    }

    #endregion Values

    #region Hierarchy

    /// <summary>
    /// Puts the transform and all its children, inactive ones too, on the layer.
    /// </summary>
    public static void SetAllLayers(Transform transform, int layer)
    {
        if (transform == null)
        {
            return;
        }
        transform.gameObject.layer = layer;
        foreach (Transform child in transform.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Adds every MeshRenderer of the hierarchy (inactive ones too) that is not in the list yet.
    /// </summary>
    public static void GetAllMeshRenderers(Transform transform, List<Renderer> renderers)
    {
        if (transform == null)
        {
            return;
        }
        foreach (MeshRenderer renderer in transform.GetComponentsInChildren<MeshRenderer>(true))
        {
            if (!renderers.Contains(renderer))
            {
                renderers.Add(renderer);
            }
        }
    }

    /// <summary>
    /// Adds every SkinnedMeshRenderer of the hierarchy (inactive ones too) that is not in the list yet.
    /// </summary>
    public static void GetAllSkinnedMeshRenderers(Transform transform, List<Renderer> renderers)
    {
        if (transform == null)
        {
            return;
        }
        foreach (SkinnedMeshRenderer renderer in transform.GetComponentsInChildren<SkinnedMeshRenderer>(true))
        {
            if (!renderers.Contains(renderer))
            {
                renderers.Add(renderer);
            }
        }
    }

    /// <summary>
    /// Adds every Collider of the hierarchy (inactive ones too) that is not in the list yet.
    /// </summary>
    public static void GetAllColliders(Transform transform, List<Collider> colliders)
    {
        if (transform == null)
        {
            return;
        }
        foreach (Collider collider in transform.GetComponentsInChildren<Collider>(true))
        {
            if (!colliders.Contains(collider))
            {
                colliders.Add(collider);
            }
        }
    }

    #endregion Hierarchy

    #region Want

    /// <summary>
    /// A wanted and a current int. The want is edited (client), the current is the committed value.
    /// </summary>
    public class WantInt
    {
        public int WantValue;
        public int CurrentValue;

        public void Init(int value)
        {
            WantValue = value;
            CurrentValue = value;
        }

        public void SetCurrentFromWant()
        {
            CurrentValue = WantValue;
        }

        public void Reset()
        {
            WantValue = CurrentValue;
        }

        public bool IsChange()
        {
            return WantValue != CurrentValue;
        }

        public void Load(SaveWantInt save)
        {
            if (save == null)
            {
                return;
            }
            WantValue = save.WantValue;
            CurrentValue = save.CurrentValue;
        }

        public SaveWantInt Save()
        {
            return new SaveWantInt { WantValue = WantValue, CurrentValue = CurrentValue };
        }
    }

    /// <summary>
    /// A wanted and a current color.
    /// </summary>
    public class WantColor32
    {
        public Color32 WantValue;
        public Color32 CurrentValue;

        public void Init(Color32 value)
        {
            WantValue = value;
            CurrentValue = value;
        }

        public void SetCurrentFromWant()
        {
            CurrentValue = WantValue;
        }

        public void Reset()
        {
            WantValue = CurrentValue;
        }

        public bool IsChange()
        {
            return !CompColor32(WantValue, CurrentValue);
        }

        public void Load(SaveWantColor32 save)
        {
            if (save == null)
            {
                return;
            }
            WantValue = save.WantValue;
            CurrentValue = save.CurrentValue;
        }

        public SaveWantColor32 Save()
        {
            return new SaveWantColor32 { WantValue = WantValue, CurrentValue = CurrentValue };
        }
    }

    /// <summary>
    /// A wanted and a current item (null is an empty choice). Saved by item id, -1 for none.
    /// </summary>
    public class WantItem
    {
        public Item WantValue;
        public Item CurrentValue;

        public void Init(Item value)
        {
            WantValue = value;
            CurrentValue = value;
        }

        public void SetCurrentFromWant()
        {
            CurrentValue = WantValue;
        }

        public void Reset()
        {
            WantValue = CurrentValue;
        }

        public bool IsChange()
        {
            return WantValue != CurrentValue;
        }

        public void Load(SaveWantItem save)
        {
            if (save == null)
            {
                return;
            }
            WantValue = save.ItemIDWant == -1 ? null : ItemDataBase.GetItemByID(save.ItemIDWant);
            CurrentValue = save.ItemIDCurrent == -1 ? null : ItemDataBase.GetItemByID(save.ItemIDCurrent);
        }

        public SaveWantItem Save()
        {
            return new SaveWantItem
            {
                ItemIDWant = WantValue == null ? -1 : WantValue.PSIItem.ID,
                ItemIDCurrent = CurrentValue == null ? -1 : CurrentValue.PSIItem.ID,
            };
        }
    }

    /// <summary>
    /// A wanted and a current schedule of time slots (one per hour), each slot holding a state
    /// from 0 to StateCount - 1.
    /// </summary>
    public class WantTimeSchedule
    {
        public int StateCount;
        public List<int> WantTimeSlots = new List<int>();
        public List<int> CurrentTimeSlots = new List<int>();

        public void Init(int stateCount, List<int> timeSlots)
        {
            StateCount = stateCount;
            WantTimeSlots = new List<int>(timeSlots);
            CurrentTimeSlots = new List<int>(timeSlots);
        }

        /// <summary>
        /// Sets the wanted state of one slot, kept within the allowed states.
        /// </summary>
        public void SetWantValueOnIndex(int index, int value)
        {
            if (index < 0 || index >= WantTimeSlots.Count)
            {
                return;
            }
            WantTimeSlots[index] = Mathf.Clamp(value, 0, Math.Max(0, StateCount - 1));
        }

        public void SetCurrentFromWant()
        {
            CurrentTimeSlots = new List<int>(WantTimeSlots);
        }

        public void Reset()
        {
            WantTimeSlots = new List<int>(CurrentTimeSlots);
        }

        public bool IsChange()
        {
            if (WantTimeSlots.Count != CurrentTimeSlots.Count)
            {
                return true;
            }
            for (int i = 0; i < WantTimeSlots.Count; i++)
            {
                if (WantTimeSlots[i] != CurrentTimeSlots[i])
                {
                    return true;
                }
            }
            return false;
        }

        public int[] ConvertToIntWantList()
        {
            return WantTimeSlots.ToArray();
        }

        public int[] ConvertToIntCurrentList()
        {
            return CurrentTimeSlots.ToArray();
        }

        public void ConvertFromIntWantList(int[] timeSlots)
        {
            if (timeSlots != null)
            {
                WantTimeSlots = new List<int>(timeSlots);
            }
        }

        public void ConvertFromIntCurrentList(int[] timeSlots)
        {
            if (timeSlots != null)
            {
                CurrentTimeSlots = new List<int>(timeSlots);
            }
        }

        public void Load(SaveWantTimeSchedule save)
        {
            if (save == null)
            {
                return;
            }
            StateCount = save.StateCount;
            if (save.WantTimeSlots != null)
            {
                WantTimeSlots = new List<int>(save.WantTimeSlots);
            }
            if (save.CurrentTimeSlots != null)
            {
                CurrentTimeSlots = new List<int>(save.CurrentTimeSlots);
            }
        }

        public SaveWantTimeSchedule Save()
        {
            return new SaveWantTimeSchedule
            {
                StateCount = StateCount,
                WantTimeSlots = WantTimeSlots.ToArray(),
                CurrentTimeSlots = CurrentTimeSlots.ToArray(),
            };
        }
    }

    [Serializable]
    public class SaveWantInt
    {
        public int WantValue;
        public int CurrentValue;
    }

    [Serializable]
    public class SaveWantColor32
    {
        public Color32 WantValue;
        public Color32 CurrentValue;
    }

    [Serializable]
    public class SaveWantItem
    {
        public int ItemIDWant = -1;
        public int ItemIDCurrent = -1;
    }

    [Serializable]
    public class SaveWantTimeSchedule
    {
        public int StateCount;
        public int[] WantTimeSlots;
        public int[] CurrentTimeSlots;
    }

    #endregion Want
}
