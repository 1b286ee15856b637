using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of BuildComponentsPreNpcTargets.
/// BuildComponentsPreNpcTargets.Save fills it and BuildComponentsPreNpcTargets.Load reads it back.
/// </summary>
[Serializable]
public class SaveBuildComponentsPreNpcTargets
{
	public List<SaveBCMultiInfo> BCMultiInfos = new List<SaveBCMultiInfo>();

	/// <summary>
	/// The identities and slot indices of one multi target.
	/// </summary>
	[Serializable]
	public class SaveBCMultiInfo
	{
		public List<int> NTIdentityIDs = new List<int>();
		public List<int> SlotIndices = new List<int>();
	}
}
