/// <summary>
/// One expectation a colonist holds, as kept in CreatureAttributeController.NpcExpectationInfos
/// and handed from NpcExpectationManager.GetSortedNpcExpectationInfos to the expectation panels.
/// No first-commit caller reads a member of it yet, so it holds none.
/// </summary>
public class NpcExpectationInfoContainer
{
	public NpcExpectationInfoContainer()
	{
	}
}
