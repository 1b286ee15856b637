using UnityEngine;

/// <summary>
/// The data of a flight path (the calculations are in TFlightPath.cs): a shot leaving Position with
/// the shooter's Rotation, at Angle degrees above the horizontal with Speed, towards FTargetPoint
/// (x: distance over the ground, y: height difference, see GetXYCoords) at PositionTarget. IsNull
/// marks a path that holds no shot.
/// </summary>
public partial struct TFlightPath
{
    public Vector3 Position;
    public Quaternion Rotation;
    public Vector2 FTargetPoint;
    public Vector3 PositionTarget;
    public float Angle;
    public float Speed;
    public bool IsNull;

    /// <summary>
    /// The path as sent over the network: without PositionTarget and IsNull.
    /// </summary>
    public partial struct NTS_FlightPath
    {
        public Vector3 Position;
        public Quaternion Rotation;
        public Vector2 FTargetPoint;
        public float Angle;

        /// <summary>
        /// Sent along for the receiver; the path itself always falls with 9.81 (see GetPointAtTime).
        /// </summary>
        public float Gravity;
        public float Speed;
    }
}
