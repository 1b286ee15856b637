using System;

/// <summary>
/// Saved state of BedNpcSlot.
/// BedNpcSlot.Save fills it and BedNpcSlot.Load reads it back.
/// </summary>
[Serializable]
public class SaveBedNpcSlot
{
	public int NTIdentiyIDBed;
	public int Index;
}
