using System;
using UnityEngine;

/// <summary>
/// Static description of a job kind: its class and the icon type that picks its work icon. A
/// custom copy carries its own sprites instead (see CreatureJob.ReInit and
/// CreatureJobConsume.GetCustomJobSelectInfo).
/// </summary>
public class JobInfo
{
	public Type TypeJob;

	public NpcJobManager.NPCJOB_ICONTYPE NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.NULL;

	public bool IsCustom;

	public Sprite SpriteValid;

	public Sprite SpriteInvalid;

	/// <summary>
	/// A copy of this info that shows the given sprites; the original stays unchanged.
	/// </summary>
	public JobInfo GetCustomCopy(Sprite spriteValid, Sprite spriteInvalid)
	{
		return new JobInfo
		{
			TypeJob = this.TypeJob,
			NpcJobIconType = this.NpcJobIconType,
			IsCustom = true,
			SpriteValid = spriteValid,
			SpriteInvalid = spriteInvalid
		};
	}
}
