/// <summary>
/// Pairs a quest controller ID with a flag for whether it is completed.
/// </summary>
public struct NTS_AIEventQuestCompleteState
{
	public int AIQuestControllerID;
	public bool IsCompleted;
}
