using System;

/// <summary>
/// Saved state of a MoveController: the block the creature stands on (-1 for none) and the Y
/// angle it faces.
/// </summary>
[Serializable]
public class SaveNpcMoveController
{
	public int TerrainBlockCurrent = -1;
	public float RotationY;
}
