/// <summary>
/// One expectation a colonist holds, as kept in CreatureAttributeController.NpcExpectationInfos
/// and handed from NpcExpectationManager.GetSortedNpcExpectationInfos to the expectation panels:
/// the expectation, whether it is met at the last check, when that was, and for a furniture
/// expectation the item id the colonist wants in its room (-1 for other kinds).
/// </summary>
public class NpcExpectationInfoContainer
{
	public NpcExpectationInfo NpcExpectationInfo;

	public bool IsMet;

	public bool IsChecked;

	public long TimeStampCheck;

	public int WantedItemID = -1;

	public NpcExpectationInfoContainer()
	{
	}

	public NpcExpectationInfoContainer(NpcExpectationInfo npcExpectationInfo)
	{
		this.NpcExpectationInfo = npcExpectationInfo;
	}
}
