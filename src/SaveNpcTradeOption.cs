using System;

/// <summary>
/// Saved state of NpcTradeOption.
/// NpcTradeOption.Save fills it and NpcTradeOption.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcTradeOption
{
	public int ID;
	public int Count;
}
