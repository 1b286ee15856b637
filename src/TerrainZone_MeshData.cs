using UnityEngine;

/// <summary>
/// The rest of TerrainZone: the zone's centre and the unit quad its tiles are built from.
/// </summary>
public abstract partial class TerrainZone
{
	/// <summary>
	/// Mean of the tile centres on the ground plane; set whenever the zone mesh is rebuilt.
	/// </summary>
	public Vector3 MiddlePoint;

	/// <summary>
	/// One tile as a unit quad on the ground plane (corners, normals, UVs), filled by the static
	/// constructor and copied per tile when the zone mesh is built.
	/// </summary>
	public static Vector3[] VERTICES;
	public static Vector3[] NORMALS;
	public static Vector2[] UVS;
}
