using System;

/// <summary>
/// Saved state of NpcBarterOption.
/// NpcBarterOption.Save fills it and NpcBarterOption.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcBarterOption
{
	public int ID;
	public int Count;
	public int ActionValue;
}
