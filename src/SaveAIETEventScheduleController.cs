using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AIETEventScheduleController.
/// AIETEventScheduleController.Save fills it and AIETEventScheduleController.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIETEventScheduleController
{
	public List<SaveAIETEventScheduleInfo> SaveAIETEventScheduleInfos = new List<SaveAIETEventScheduleInfo>();

	/// <summary>
	/// One scheduled event type with the AI event item and its probability.
	/// </summary>
	[Serializable]
	public class SaveAIETEventScheduleInfo
	{
		public AIETAIPlayerController.EVENT_TYPE EventType;
		public int AIEventItemID;
		public float Probability;
	}
}
