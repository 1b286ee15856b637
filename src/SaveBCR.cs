using System;

/// <summary>
/// Saved state of BCR.
/// BCR.Save fills it and BCR.Load reads it back.
/// </summary>
[Serializable]
public class SaveBCR
{
	public SaveNTProgressController NTProgressControllerRepair;
	public SaveNTTimerExpire NTTimerExpireRepairInvalid;
	public float CurrentHealth;
	public SaveBCIB SaveBCIB;
	public SaveBCRAIPlayerDamageInfo BCRAIPlayerDamageInfo;
}
