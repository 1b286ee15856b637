using UnityEngine;

/// <summary>
/// One candidate of a TDistanceSearch: the object, where it is, an extra distance added to it
/// (a penalty that moves it back in the order), and its distance to the search point once the
/// search ran.
/// </summary>
public class TDistanceMember
{
    public object ReferencedObject;
    public Vector3 Position;
    public float DistanceAdd;

    /// <summary>
    /// Distance to the search point plus DistanceAdd (squared distance plus DistanceAdd when the
    /// search did not take real distances).
    /// </summary>
    public float Distance;

    public TDistanceMember(object referencedObject, Vector3 position, float distanceAdd)
    {
        ReferencedObject = referencedObject;
        Position = position;
        DistanceAdd = distanceAdd;
    }
}
