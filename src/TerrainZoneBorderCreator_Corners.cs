using System.Collections.Generic;

/// <summary>
/// The rest of TerrainZoneBorderCreator: the corners of the outline being traced, in walking order.
/// </summary>
public static partial class TerrainZoneBorderCreator
{
	/// <summary>
	/// Holds one closed outline at a time; it is handed to the mesh creator and cleared after each
	/// loop.
	/// </summary>
	public static List<TerrainZoneBorderCorner> TerrainZoneBorderCorners;
}
