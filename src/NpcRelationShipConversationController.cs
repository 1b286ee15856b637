/// <summary>
/// The talking side of a colonist's relationships: timers AIRelationShipManager sets after the
/// colonist talked by itself, talked with another, or fought, so these do not repeat too often.
/// The timers run on game time, so they need no update.
/// </summary>
public class NpcRelationShipConversationController
{
	public NTTimerExpire NTTimerHasTalkedSelf = new NTTimerExpire(0L);

	public NTTimerExpire NTTimerHasTalkedSelfAgain = new NTTimerExpire(0L);

	public NTTimerExpire NTTimerHasTalkedWithOther = new NTTimerExpire(0L);

	public NTTimerExpire NTTimerFight = new NTTimerExpire(0L);

	public NpcRelationShipConversationController()
	{
	}

	/// <summary>
	/// Whether the colonist may start a talk now: its last talk and the pause after it are over,
	/// and it is not in a fight.
	/// </summary>
	public bool IsTalkAllowed()
	{
		return this.NTTimerHasTalkedSelf.IsFinished() && this.NTTimerHasTalkedSelfAgain.IsFinished() && this.NTTimerFight.IsFinished();
	}

	public bool IsInFight()
	{
		return !this.NTTimerFight.IsFinished();
	}

	/// <summary>
	/// The colonist talked at timeStamp: the talk lasts talkTime ms and the next one waits
	/// againTime ms more.
	/// </summary>
	public void SetTalkedSelf(long timeStamp, long talkTime, long againTime)
	{
		this.NTTimerHasTalkedSelf.ReInit(timeStamp, talkTime);
		this.NTTimerHasTalkedSelfAgain.ReInit(timeStamp, talkTime + againTime);
	}

	public void SetTalkedWithOther(long timeStamp, long time)
	{
		this.NTTimerHasTalkedWithOther.ReInit(timeStamp, time);
	}

	public void SetFight(long timeStamp, long time)
	{
		this.NTTimerFight.ReInit(timeStamp, time);
	}
}
