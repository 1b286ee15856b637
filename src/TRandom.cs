using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's random numbers, drawn from the engine's generator (UnityEngine.Random). Whatever the
/// server and the clients must decide alike is drawn after seeding the generator the same way on
/// every machine: the server picks a seed (GetRandomSeedNetwork), sends it along, and every side
/// calls SetRandomSeedNetwork with it before drawing. A short deterministic piece of work can also
/// run on its own seed (InitState / SaveStateAndInitNew) and hand the generator back untouched
/// (RestoreState).
/// </summary>
public static class TRandom
{
    private static readonly Stack<UnityEngine.Random.State> statesSaved = new Stack<UnityEngine.Random.State>();

    /// <summary>
    /// Values drawn since the last reset, to compare machines when they drift apart.
    /// </summary>
    public static long DebugCounter { get; private set; }

    public static void ResetDebugCounter()
    {
        DebugCounter = 0;
    }

    #region Seeds and states

    /// <summary>
    /// A new seed for a decision all machines must take alike; sent with the message that
    /// triggers it.
    /// </summary>
    public static int GetRandomSeedNetwork()
    {
        return RandomMaxInt();
    }

    /// <summary>
    /// Seeds the generator with a seed received from (or sent by) the server.
    /// </summary>
    public static void SetRandomSeedNetwork(int seed)
    {
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>
    /// Keeps the generator's state and seeds it with seed until RestoreState.
    /// </summary>
    public static void InitState(int seed)
    {
        statesSaved.Push(UnityEngine.Random.state);
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>
    /// Like InitState, and moves seed on to a new value drawn from it, so the next call with the
    /// same variable gives other numbers (the same on every machine).
    /// </summary>
    public static void SaveStateAndInitNew(ref int seed)
    {
        InitState(seed);
        seed = RandomMaxInt();
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>
    /// Gives the generator back the state kept by the last InitState or SaveStateAndInitNew.
    /// </summary>
    public static void RestoreState()
    {
        if (statesSaved.Count == 0)
        {
            Log.Writeln(Log.ERROR, "TRandom.RestoreState without a saved state");
            return;
        }
        UnityEngine.Random.state = statesSaved.Pop();
    }

    /// <summary>
    /// A seed made from a time stamp (or other 64 bit value), the same on every machine.
    /// </summary>
    public static int MapULongToInt(long value)
    {
        ulong bits = unchecked((ulong)value);
        bits ^= bits >> 33;
        bits = unchecked(bits * 0xff51afd7ed558ccdUL);
        bits ^= bits >> 33;
        return (int)(bits & 0x7fffffffUL);
    }

    #endregion Seeds and states

    #region Values

    /// <summary>
    /// A value from min to max, both included.
    /// </summary>
    public static float Range(float min, float max)
    {
        DebugCounter++;
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// A value from min (included) to max (excluded); min when the range is empty.
    /// </summary>
    public static int Range(int min, int max)
    {
        DebugCounter++;
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// A value from range.x to range.y, both included.
    /// </summary>
    public static float Range(Vector2 range)
    {
        return Range(range.x, range.y);
    }

    /// <summary>
    /// A value from range.x to range.y; range.y is included when isMaxInclusive is set.
    /// </summary>
    public static int Range(Vector2Int range, bool isMaxInclusive)
    {
        return Range(range.x, isMaxInclusive ? range.y + 1 : range.y);
    }

    /// <summary>
    /// A value from 0 to 1, both included.
    /// </summary>
    public static float Random01()
    {
        return Range(0f, 1f);
    }

    /// <summary>
    /// A value from 0 (included) to int.MaxValue (excluded).
    /// </summary>
    public static int RandomMaxInt()
    {
        return Range(0, int.MaxValue);
    }

    /// <summary>
    /// True with the given probability (0..1).
    /// </summary>
    public static bool GetRandomCheck01(float probability)
    {
        if (probability <= 0f)
        {
            return false;
        }
        if (probability >= 1f)
        {
            return true;
        }
        return Range(0f, 1f) < probability;
    }

    #endregion Values

    #region Lists

    /// <summary>
    /// One element of list picked at random; default when the list is empty.
    /// </summary>
    public static T GetRandomValueOfList<T>(List<T> list)
    {
        if (list == null || list.Count == 0)
        {
            return default(T);
        }
        return list[Range(0, list.Count)];
    }

    /// <summary>
    /// Adds count elements of list, picked at random without repeats, to listResult (all of them,
    /// in random order, when list has no more).
    /// </summary>
    public static void GetRandomValuesOfList<T>(List<T> list, List<T> listResult, int count)
    {
        if (list == null)
        {
            return;
        }
        List<T> rest = new List<T>(list);
        for (int i = 0; i < count && rest.Count > 0; i++)
        {
            int index = Range(0, rest.Count);
            listResult.Add(rest[index]);
            rest[index] = rest[rest.Count - 1];
            rest.RemoveAt(rest.Count - 1);
        }
    }

    /// <summary>
    /// Puts the elements of list in random order.
    /// </summary>
    public static void ShuffleListRandom<T>(List<T> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    #endregion Values
}
