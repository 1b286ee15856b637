using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AIETAIPlayerController.
/// AIETAIPlayerController.Save fills it and AIETAIPlayerController.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIETAIPlayerController
{
	public int OwnerID;
	public SaveAIETShortCircuitController SaveAIETShortCircuitController;
	public SaveAIETTreeRemoveController SaveAIETTreeRemoveController;
	public SaveAIETEventScheduleController SaveAIETEventScheduleController;
	public List<SaveAIETUpcomingEventInfo> SaveAIETUpcomingEventInfos = new List<SaveAIETUpcomingEventInfo>();
}
