/// <summary>
/// A timed price influence of a given TYPE (only CRIME exists) attached to one AI player. It runs
/// from TimeStampStart to TimeStampEnd on the NTTimeManager.NTTimeGame clock. Load maps the saved
/// owner id through NTSettings.GetLoadMappedOwnerID, while Save writes it as held. GetTimeLeft
/// clamps the remaining time at zero, so an expired influence reports 0 rather than a negative
/// value.
/// </summary>
public class AITradeInfluence
{
    public enum TYPE
    {
        CRIME
    }
    public int AIPlayerID;
    public long TimeStampStart;
    public long TimeStampEnd;
    public TYPE Type;
    public float Influence;

    public void Load(SaveAITradeManager.SaveAITradeInfluence save)
    {
        AIPlayerID = NTSettings.GetLoadMappedOwnerID(save.AIPlayerID);
        TimeStampStart = save.TimeStampStart;
        TimeStampEnd = save.TimeStampEnd;
        Type = save.Type;
        Influence = save.Influence;
    }

    public SaveAITradeManager.SaveAITradeInfluence Save()
    {
        SaveAITradeManager.SaveAITradeInfluence save = new SaveAITradeManager.SaveAITradeInfluence();
        save.AIPlayerID = AIPlayerID;
        save.TimeStampStart = TimeStampStart;
        save.TimeStampEnd = TimeStampEnd;
        save.Influence = Influence;
        save.Type = Type;
        return save;
    }

    public long GetTimeLeft()
    {
        long time = TimeStampEnd - NTTimeManager.NTTimeGame;
        if (time < 0L)
        {
            time = 0L;
        }

        return time;
    }
}
