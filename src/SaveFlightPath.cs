using System;
using UnityEngine;

/// <summary>
/// Saved form of a TFlightPath. Unlike the network form it keeps PositionTarget and IsNull.
/// </summary>
[Serializable]
public class SaveFlightPath
{
	public Vector3 Position;
	public Quaternion Rotation;
	public Vector2 FTargetPoint;
	public Vector3 PositionTarget;
	public float Angle;
	public float Speed;
	public bool IsNull;
}
