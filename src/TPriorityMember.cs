using UnityEngine;

/// <summary>
/// One candidate of a TPrioritySearch: the object, its priority and where it is.
/// </summary>
public class TPriorityMember
{
    public object ReferencedObject;
    public int Priority;
    public Vector3 Position;

    /// <summary>
    /// Squared distance to the point of the last search that returned this member.
    /// </summary>
    public float SqrDistance;

    public TPriorityMember(object referencedObject, int priority, Vector3 position)
    {
        ReferencedObject = referencedObject;
        Priority = priority;
        Position = position;
    }
}
