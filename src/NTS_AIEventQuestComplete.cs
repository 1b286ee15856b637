/*
 * Holds a timestamp, quest controller, requesting player, int invalid flag, cancel and fail flags,
 * and a byte fail reason.
 */
using System;

public struct NTS_AIEventQuestComplete
{
	public Int64 TimeStamp;

	public int AIQuestControllerID;
	public int AIPlayerIDRequest;
	public int IsInvalid;
	public bool IsCancelQuest;
	public bool IsFailQuest;

	public byte QuestFailReason;
}
