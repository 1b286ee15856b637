/// <summary>
/// Holds one queued event for an AI player: its type, the game time in milliseconds when it was
/// added and when it fires, and its catalogue event ID, which is -1 when there is none. Save and
/// Load copy all four fields.
/// </summary>
public class AIETUpcomingEventInfo
{
    public AIETAIPlayerController.EVENT_TYPE EventType;

    public long TimeStampAdded;

    public long TimeStampStart;

    public int ItemAIEventID;

    public void Load(SaveAIETUpcomingEventInfo save)
    {
        EventType = save.EventType;
        TimeStampAdded = save.TimeStampAdded;
        TimeStampStart = save.TimeStampStart;
        ItemAIEventID = save.ItemAIEventID;
    }

    public SaveAIETUpcomingEventInfo Save()
    {
        SaveAIETUpcomingEventInfo save = new SaveAIETUpcomingEventInfo()
        {
            EventType = EventType,
            TimeStampAdded = TimeStampAdded,
            TimeStampStart = TimeStampStart,
            ItemAIEventID = ItemAIEventID,
        };

        return save;
    }
}
