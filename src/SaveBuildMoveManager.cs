using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of BuildMoveManager.
/// BuildMoveManager.Save fills it and BuildMoveManager.Load reads it back.
/// </summary>
[Serializable]
public class SaveBuildMoveManager
{
	public List<SaveBuildMoveInfo> BuildMoveInfos = new List<SaveBuildMoveInfo>();

	/// <summary>
	/// One move: the build component and the pre build component it moves to.
	/// </summary>
	[Serializable]
	public class SaveBuildMoveInfo
	{
		public int BuildComponentID;
		public int BuildComponentPreID;
	}
}
