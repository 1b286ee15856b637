using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of NpcRememberController.
/// NpcRememberController.Save fills it and NpcRememberController.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcRememberController
{
	public List<SaveNpcRememberInfo> SaveNpcRememberInfos = new List<SaveNpcRememberInfo>();

	/// <summary>
	/// What an NPC remembers of one other creature.
	/// </summary>
	[Serializable]
	public class SaveNpcRememberInfo
	{
		public int ID;
		public bool IsRemember;
		public bool IsRememberName;
		public bool IsRememberColony;
	}
}
