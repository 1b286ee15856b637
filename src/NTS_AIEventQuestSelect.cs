/*
 * Holds a timestamp, quest controller, requesting player, int invalid flag, a byte execute type,
 * the quest takers and those accepting, an MP accept flag and an invite event ID.
 */
using System;

public struct NTS_AIEventQuestSelect
{
	public Int64 TimeStamp;

	public int AIQuestControllerID;
	public int AIPlayerIDRequest;
	public int IsInvalid;

	public byte ExecuteType; // AIEventQuestSelect.EXECUTETYPE
	public int[] QuestTakers;
	public int[] QuestTakersAccept;

	public bool IsMPAccept;
	public int AIEventIDMPInvite;
}
