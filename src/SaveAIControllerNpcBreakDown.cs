using System;

/// <summary>
/// Saved state of AIControllerNpcBreakDown.
/// AIControllerNpcBreakDown.Save fills it and AIControllerNpcBreakDown.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIControllerNpcBreakDown : SaveAIControllerBase
{
	public int NpcID;
	public AIControllerNpcBreakDown.TYPE Type;
	public int AIEventRelationShipID;
}
