using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orders candidates (construction sites, zones, buildings) by the priority the player gave them
/// and, within one priority, by distance. The search is shared: a caller clears it, adds the
/// candidates, and asks for the members of each priority in turn, highest first, nearest first.
/// </summary>
public static class TPrioritySearch
{
    private static readonly List<TPriorityMember> tPriorityMembers = new List<TPriorityMember>();

    public static void Clear()
    {
        tPriorityMembers.Clear();
    }

    public static void Add(object referencedObject, int priority, Vector3 position)
    {
        tPriorityMembers.Add(new TPriorityMember(referencedObject, priority, position));
    }

    /// <summary>
    /// The members of the given priority, nearest to position first (a new list each call, so
    /// the search may be cleared while it is read).
    /// </summary>
    public static List<TPriorityMember> GetTPriorityMembersListByDistance(int priority, Vector3 position)
    {
        List<TPriorityMember> members = new List<TPriorityMember>();
        for (int i = 0; i < tPriorityMembers.Count; i++)
        {
            TPriorityMember member = tPriorityMembers[i];
            if (member.Priority != priority)
            {
                continue;
            }
            Vector3 delta = member.Position - position;
            member.SqrDistance = delta.x * delta.x + delta.y * delta.y + delta.z * delta.z;
            members.Add(member);
        }
        // Insertion sort keeps members at the same distance in the order they were added.
        for (int i = 1; i < members.Count; i++)
        {
            TPriorityMember member = members[i];
            int j = i - 1;
            while (j >= 0 && members[j].SqrDistance > member.SqrDistance)
            {
                members[j + 1] = members[j];
                j--;
            }
            members[j + 1] = member;
        }
        return members;
    }
}
