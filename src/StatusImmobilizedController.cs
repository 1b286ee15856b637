/// <summary>
/// Immobilization by injuries: while NTTimerCDImmobilizedByInjuriesActive runs the creature stays
/// down; afterwards NTTimerCDImmobilizedByInjuriesWait must run out before injuries can put it down
/// again, so a badly hurt creature is not knocked down by every hit.
/// </summary>
public class StatusImmobilizedController
{
	/// <summary>
	/// Down for two in-game hours, then safe for four (one in-game hour is 60 000 ms).
	/// </summary>
	public const long TIME_ACTIVE = 120000L;

	public const long TIME_WAIT = 240000L;

	public NTTimerCoolDown NTTimerCDImmobilizedByInjuriesActive = new NTTimerCoolDown(StatusImmobilizedController.TIME_ACTIVE);

	public NTTimerCoolDown NTTimerCDImmobilizedByInjuriesWait = new NTTimerCoolDown(StatusImmobilizedController.TIME_WAIT);

	public bool IsActive { get; private set; }

	public StatusImmobilizedController()
	{
		// Ready from the start: the wait has already run.
		this.NTTimerCDImmobilizedByInjuriesWait.SetMax();
	}

	/// <summary>
	/// Whether injuries may immobilize the creature now.
	/// </summary>
	public bool IsImmobilizeAllowed()
	{
		return !this.IsActive && this.NTTimerCDImmobilizedByInjuriesWait.Check();
	}

	public void StartImmobilized()
	{
		this.IsActive = true;
		this.NTTimerCDImmobilizedByInjuriesActive.ReInit(StatusImmobilizedController.TIME_ACTIVE);
	}

	/// <summary>
	/// Runs the active time, then the wait; true on the frame the active time ended.
	/// </summary>
	public bool UpdateImmobilized()
	{
		if (this.IsActive)
		{
			this.NTTimerCDImmobilizedByInjuriesActive.Update();
			if (this.NTTimerCDImmobilizedByInjuriesActive.Check())
			{
				this.IsActive = false;
				this.NTTimerCDImmobilizedByInjuriesWait.ReInit(StatusImmobilizedController.TIME_WAIT);
				return true;
			}
			return false;
		}
		this.NTTimerCDImmobilizedByInjuriesWait.Update();
		return false;
	}
}
