using System;

/// <summary>
/// Saved state of ClothesLookSlot.
/// ClothesLookSlot.Save fills it and ClothesLookSlot.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcClothSlot
{
	public Tools.SaveWantItem SaveWantItem;
	public Tools.SaveWantColor32 SaveWantColorR;
	public Tools.SaveWantColor32 SaveWantColorG;
	public Tools.SaveWantColor32 SaveWantColorB;
}
