using System;

/// <summary>
/// Saved state of HairLookSlot.
/// HairLookSlot.Save fills it and HairLookSlot.Load reads it back.
/// </summary>
[Serializable]
public class SaveHairLookSlot
{
	public Tools.SaveWantInt SaveWantIntID;
	public Tools.SaveWantColor32 SaveWantColorHair;
}
