using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of NpcJobController.
/// NpcJobController.Save fills it and NpcJobController.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcJobController
{
	public NpcJobManager.JOB_SELECTION_TYPE JobSelectionType;
	public SaveNpcJobSection[] SaveNpcJobSections;
	public SaveNTTimerExpire NTTimerExpirePlayerCommand;
	public List<SaveNpcSubJobSection> SaveNpcSubJobSectionsDoctor = new List<SaveNpcSubJobSection>();

	/// <summary>
	/// Settings of one job section.
	/// </summary>
	[Serializable]
	public class SaveNpcJobSection
	{
		public byte Priority;
		public bool IsOn;
		public byte TalentLevel;
		public float SkillRelationValue;
	}

	/// <summary>
	/// Settings of one doctor sub job section.
	/// </summary>
	[Serializable]
	public class SaveNpcSubJobSection
	{
		public byte Priority;
		public bool IsOn;
	}
}
