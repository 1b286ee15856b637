using UnityEngine;

/// <summary>
/// One corner of a traced zone outline: its grid position and the diagonal pointing into the zone,
/// along which the raised selection border is pulled inward.
/// </summary>
public struct TerrainZoneBorderCorner
{
	public Vector3Int PositionIndex;
	public Vector3 Normal;
}
