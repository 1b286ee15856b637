using System;

/// <summary>
/// Item ids of resources the game uses directly, the same on every peer. NTSettings.INSTANCE holds it;
/// NpcMainManager dresses new colonists in the shirt of TSH_ID.
/// </summary>
[Serializable]
public struct NTS_QuickResources
{
	/// <summary>
	/// Item id of the shirt (T slot) every new colonist wears; -1 for none.
	/// </summary>
	public int TSH_ID;
}
