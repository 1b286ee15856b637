/// <summary>
/// Names the bed component, the NPC and the slot index to unlink.
/// </summary>
public struct NTS_BuildComponentBedUnlinkNpcOnSlot
{
	public int NTIdentityIDBuildComponent;
	public int NTIdentityIDNpc;
	public int SlotIndex;
}
