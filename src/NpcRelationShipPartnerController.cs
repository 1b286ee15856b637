/// <summary>
/// The love side of a colonist's relationships: its partner (in a relationship or married), when
/// it started, and the timers AIRelationShipManager sets between asking, quitting and the wait
/// after a break-up. The timers run on game time, so they need no update.
/// </summary>
public class NpcRelationShipPartnerController
{
	/// <summary>
	/// The colonist's love relationship: the partner and whether they are married.
	/// </summary>
	public class LoveReleationShipInfo
	{
		public Npc Npc;

		public bool IsMarried;

		public long TimeStampStart;

		public long TimeStampMarried;

		public LoveReleationShipInfo()
		{
		}
	}

	/// <summary>
	/// A couple may marry only after being partners for two in-game days (one day is 1 440 000 ms).
	/// </summary>
	public const long TIME_MARRIAGE_AFTER_PARTNER = 2880000L;

	public NTTimerExpire NTTimerBreakUpWait = new NTTimerExpire(0L);

	public NTTimerExpire NTTimerPartnerShipAsk = new NTTimerExpire(0L);

	public NTTimerExpire NTTimerPartnerShipAskAgain = new NTTimerExpire(0L);

	public NTTimerExpire NTTimerPartnerShipQuit = new NTTimerExpire(0L);

	public NTTimerExpire NTTimerPartnerShipQuitAgain = new NTTimerExpire(0L);

	private LoveReleationShipInfo loveReleationShipInfo;

	public NpcRelationShipPartnerController()
	{
	}

	/// <summary>
	/// The relationship, or null when the colonist has no partner.
	/// </summary>
	public LoveReleationShipInfo GetLoveReleationShipInfo()
	{
		return this.loveReleationShipInfo;
	}

	/// <summary>
	/// A relationship counts only while the partner still exists.
	/// </summary>
	public bool IsInLoveReleationShip()
	{
		return this.loveReleationShipInfo != null && this.loveReleationShipInfo.Npc != null && !this.loveReleationShipInfo.Npc.NpcStatusController.IsDestroyed;
	}

	public bool IsMarried()
	{
		return this.IsInLoveReleationShip() && this.loveReleationShipInfo.IsMarried;
	}

	public bool IsNpcLoveRelationPartner(Npc npc)
	{
		return npc != null && this.IsInLoveReleationShip() && this.loveReleationShipInfo.Npc == npc;
	}

	/// <summary>
	/// Whether the partner belongs to the given owner (a guest may then use that owner's beds).
	/// </summary>
	public bool IsInLoveRelationShipWithOwner(int ownerID)
	{
		return this.IsInLoveReleationShip() && this.loveReleationShipInfo.Npc.NTIdentity.OwnerID == ownerID;
	}

	/// <summary>
	/// A couple may marry once they have been partners long enough.
	/// </summary>
	public bool IsMarriageAfterPartnerAllowed()
	{
		return this.IsInLoveReleationShip() && NTTimeManager.NTTimeGame - this.loveReleationShipInfo.TimeStampStart >= NpcRelationShipPartnerController.TIME_MARRIAGE_AFTER_PARTNER;
	}

	/// <summary>
	/// Starts a relationship with the partner (set on both colonists by AIRelationShipManager).
	/// </summary>
	public void SetLoveReleationShip(Npc partner, long timeStamp)
	{
		this.loveReleationShipInfo = new LoveReleationShipInfo
		{
			Npc = partner,
			IsMarried = false,
			TimeStampStart = timeStamp
		};
	}

	public void SetMarried(long timeStamp)
	{
		if (this.loveReleationShipInfo == null)
		{
			return;
		}
		this.loveReleationShipInfo.IsMarried = true;
		this.loveReleationShipInfo.TimeStampMarried = timeStamp;
	}

	/// <summary>
	/// Ends the relationship; the colonist then waits breakUpWaitTime ms before a new one.
	/// </summary>
	public void SetBreakUp(long timeStamp, long breakUpWaitTime)
	{
		this.loveReleationShipInfo = null;
		this.NTTimerBreakUpWait.ReInit(timeStamp, breakUpWaitTime);
	}
}
