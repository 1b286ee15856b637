/// <summary>
/// One mood (SM) a creature has right now, as MoodManager keeps it: the mood item, the value it
/// adds to the creature's mood (stacked moods add their value per stack), when it started and when
/// it runs out (-1 for moods that stay until they are removed), and what caused it (kind and id of
/// the causing object, -1 when there is none).
/// </summary>
public class SMBase
{
	/// <summary>
	/// Kind of object that caused a mood.
	/// </summary>
	public enum CAUSEOBJECTTYPE
	{
		NULL,
		CREATURE,
		BUILDCOMPONENT,
		TRAIT,
		EXPECTATION
	}

	public ItemSM ItemSM;

	public int Value;

	public int StackCount = 1;

	public long TimeStampStart;

	public long TimeStampExpire = -1L;

	public CAUSEOBJECTTYPE CauseObjectType;

	public int CauseID = -1;

	public int ID
	{
		get
		{
			return this.ItemSM == null ? -1 : this.ItemSM.ID;
		}
	}

	/// <summary>
	/// Mood value the entry adds now: its value once per stack.
	/// </summary>
	public int GetMoodValue()
	{
		return this.Value * this.StackCount;
	}

	public bool IsExpired(long timeStamp)
	{
		return this.TimeStampExpire >= 0L && timeStamp >= this.TimeStampExpire;
	}
}
