using System;

/// <summary>
/// Saved state of AIETUpcomingEventInfo.
/// AIETUpcomingEventInfo.Save fills it and AIETUpcomingEventInfo.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIETUpcomingEventInfo
{
	public AIETAIPlayerController.EVENT_TYPE EventType;
	public long TimeStampAdded;
	public long TimeStampStart;
	public int ItemAIEventID;
}
