using System;

/// <summary>
/// Saved state of NpcJobMedicate.
/// NpcJobMedicate.Save fills it and NpcJobMedicate.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcJobMedicate : SaveJobBase
{
	public NpcJobMedicate.PROGESSSTATE ProgressState;
	public SaveItemContainerCollector SaveItemContainerCollector;
	public int NTIdentidyIDStatusControllerMedicate;
	public int ItemMedicineID;
	public NpcJobMedicate.MEDICATE_TYPE MedicateType;
	public NpcJobMedicate.JOB_TYPE JobType;
}
