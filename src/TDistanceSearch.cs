using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orders candidates by their distance to a point. The search is shared: a caller clears it, adds
/// the candidates with their positions, runs SearchSL from a point and reads TDistanceMembers
/// (nearest first), or keeps a copy when it searches again before it is done with the result.
/// </summary>
public static class TDistanceSearch
{
    public enum MODE
    {
        /// <summary>Distance in space.</summary>
        SEARCH_3D,
        /// <summary>Distance over the ground (x and z), height left out.</summary>
        SEARCH_2D,
    }

    /// <summary>
    /// The candidates, nearest first after SearchSL.
    /// </summary>
    public static List<TDistanceMember> TDistanceMembers = new List<TDistanceMember>();

    public static void Clear()
    {
        TDistanceMembers.Clear();
    }

    /// <summary>
    /// Adds a candidate at position; distanceAdd is added to its distance.
    /// </summary>
    public static void Add(object referencedObject, Vector3 position, float distanceAdd = 0f)
    {
        TDistanceMembers.Add(new TDistanceMember(referencedObject, position, distanceAdd));
    }

    /// <summary>
    /// Sorts the candidates by distance to position, nearest first, and returns them. Without
    /// isRealDistance the cheaper squared distance orders them (the same order when no candidate
    /// has a distanceAdd).
    /// </summary>
    public static List<TDistanceMember> SearchSL(Vector3 position, MODE mode, bool isRealDistance)
    {
        for (int i = 0; i < TDistanceMembers.Count; i++)
        {
            TDistanceMember member = TDistanceMembers[i];
            Vector3 delta = member.Position - position;
            if (mode == MODE.SEARCH_2D)
            {
                delta.y = 0f;
            }
            float sqrDistance = delta.x * delta.x + delta.y * delta.y + delta.z * delta.z;
            member.Distance = (isRealDistance ? Mathf.Sqrt(sqrDistance) : sqrDistance) + member.DistanceAdd;
        }
        // A stable sort, so candidates at the same distance keep the order they were added in.
        List<TDistanceMember> sorted = new List<TDistanceMember>(TDistanceMembers);
        int[] order = new int[sorted.Count];
        for (int i = 0; i < order.Length; i++)
        {
            order[i] = i;
        }
        System.Array.Sort(order, (a, b) =>
        {
            int compare = sorted[a].Distance.CompareTo(sorted[b].Distance);
            return compare != 0 ? compare : a.CompareTo(b);
        });
        for (int i = 0; i < order.Length; i++)
        {
            TDistanceMembers[i] = sorted[order[i]];
        }
        return TDistanceMembers;
    }

    /// <summary>
    /// As SearchSL, but keeps only the candidates within maxRange of position (measured as the
    /// search measures, in space or over the ground; DistanceAdd is not counted against the range).
    /// The others are dropped from TDistanceMembers, which is returned nearest first.
    /// </summary>
    public static List<TDistanceMember> SearchSL(Vector3 position, float maxRange, MODE mode, bool isRealDistance)
    {
        float maxSqrRange = maxRange * maxRange;
        for (int i = TDistanceMembers.Count - 1; i >= 0; i--)
        {
            Vector3 delta = TDistanceMembers[i].Position - position;
            if (mode == MODE.SEARCH_2D)
            {
                delta.y = 0f;
            }
            if (delta.x * delta.x + delta.y * delta.y + delta.z * delta.z > maxSqrRange)
            {
                TDistanceMembers.RemoveAt(i);
            }
        }
        return SearchSL(position, mode, isRealDistance);
    }

    /// <summary>
    /// A copy of the candidates in their current order.
    /// </summary>
    public static List<TDistanceMember> CreateCopyList()
    {
        return new List<TDistanceMember>(TDistanceMembers);
    }
}
