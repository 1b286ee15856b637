/// <summary>
/// Holds byte init and spawn-position types, equipment points, start and target terrain blocks,
/// target identities and a terrain block list.
/// </summary>
public struct NTS_AIIS
{
	public byte InitType; // AITERRAINBLOCKINFO
	public byte SpawnPositionType; // AITERRAINBLOCKINFO

	public int EquipmentPoints;
	public int TerrainBlockStart;
	public int TerrainBlockTarget;

	public int[] NTIdentidiesTarget;
	public int[] TerrainBlocks;
}
