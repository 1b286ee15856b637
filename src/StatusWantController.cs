/// <summary>
/// What a creature wants to do next, read by its job controller: eat (hungry and not searched for
/// food just now), sleep (tired or in its sleep hours, after a small random offset so not everyone
/// goes to bed at once), rest in bed (its injuries, diseases or poisonings are under its stay in bed
/// settings) and entertain itself (free time). The timers keep a failed search from repeating every
/// tick.
/// </summary>
public class StatusWantController
{
	/// <summary>
	/// Waits after a search that found nothing: half an in-game hour for food, one hour for rest
	/// and entertainment (one in-game hour is 60 000 ms).
	/// </summary>
	public const long TIME_FOOD_SEARCH = 30000L;

	public const long TIME_WANT_REST = 60000L;

	public const long TIME_ENTERTAINMENT = 60000L;

	/// <summary>
	/// Random offsets before going to sleep and before waking, up to half an in-game hour.
	/// </summary>
	public const long TIME_SLEEP_OFFSET_MAX = 30000L;

	public NTTimerCoolDown ntTimerFoodSearch = new NTTimerCoolDown(StatusWantController.TIME_FOOD_SEARCH);

	public NTTimerCoolDown ntTimerWantRest = new NTTimerCoolDown(StatusWantController.TIME_WANT_REST);

	public NTTimerCoolDown ntTimerEntertainment = new NTTimerCoolDown(StatusWantController.TIME_ENTERTAINMENT);

	public NTTimerCoolDown ntTimerSleepOffset = new NTTimerCoolDown(0L);

	public NTTimerCoolDown ntTimerWakeUpOffset = new NTTimerCoolDown(0L);

	/// <summary>
	/// While set (a job is being replaced by a bed job), ResetRestTimer does nothing, so finishing
	/// the old job does not delay resting.
	/// </summary>
	public bool IS_BLOCK_REST_TIMER;

	public CreatureStatusController CreatureStatusController { get; private set; }

	public StatusWantController()
	{
		this.ntTimerFoodSearch.SetMax();
		this.ntTimerWantRest.SetMax();
		this.ntTimerEntertainment.SetMax();
	}

	public void Init(CreatureStatusController creatureStatusController)
	{
		this.CreatureStatusController = creatureStatusController;
	}

	public void UpdateWant()
	{
		this.ntTimerFoodSearch.Update();
		this.ntTimerWantRest.Update();
		this.ntTimerEntertainment.Update();
		this.ntTimerSleepOffset.Update();
		this.ntTimerWakeUpOffset.Update();
	}

	#region Food

	public bool IsWantFood()
	{
		return this.CreatureStatusController != null && this.CreatureStatusController.StatusFoodController.IsHungry() && this.ntTimerFoodSearch.Check();
	}

	public void SetFoodNotFound()
	{
		this.ntTimerFoodSearch.ReInit(StatusWantController.TIME_FOOD_SEARCH);
	}

	/// <summary>
	/// After a meal (finished or broken off) the creature may look for food again at once if it
	/// is still hungry.
	/// </summary>
	public void ResetFoodTimeFromJobEnd()
	{
		this.ntTimerFoodSearch.SetMax();
	}

	#endregion Food

	#region Sleep

	/// <summary>
	/// A sleeping creature wants to go on sleeping until it is rested (and its wake-up offset ran
	/// out); an awake one wants to sleep when tired or in its sleep hours, once its sleep offset
	/// ran out.
	/// </summary>
	public bool IsWantSleep()
	{
		if (this.CreatureStatusController == null)
		{
			return false;
		}
		StatusSleepController sleep = this.CreatureStatusController.StatusSleepController;
		bool isSleepHour = this.CreatureStatusController.StatusScheduleController.GetHourTypeAtTimeStamp(NTTimeManager.NTTimeGame) == StatusScheduleController.HOUR_TYPE.SLEEP;
		if (this.CreatureStatusController.IsSleeping())
		{
			return !sleep.IsRested() || isSleepHour || !this.ntTimerWakeUpOffset.Check();
		}
		return (sleep.IsTired() || isSleepHour) && this.ntTimerSleepOffset.Check();
	}

	public void ResetSleepTimersFromJobStartServer()
	{
		this.ntTimerWakeUpOffset.ReInit((long)TRandom.Range(0, (int)StatusWantController.TIME_SLEEP_OFFSET_MAX));
	}

	public void ResetSleepTimersFromJobFinishServer()
	{
		this.ntTimerSleepOffset.ReInit((long)TRandom.Range(0, (int)StatusWantController.TIME_SLEEP_OFFSET_MAX));
	}

	#endregion Sleep

	#region Rest

	public bool IsWantRest()
	{
		return this.CreatureStatusController != null && !this.CreatureStatusController.IsDead() && this.CreatureStatusController.IsStayInBedByHealth() && this.ntTimerWantRest.Check();
	}

	public void ResetRestTimer()
	{
		if (this.IS_BLOCK_REST_TIMER)
		{
			return;
		}
		this.ntTimerWantRest.ReInit(StatusWantController.TIME_WANT_REST);
	}

	#endregion Rest

	#region Entertainment

	public bool IsWantEntertainment()
	{
		return this.CreatureStatusController != null && this.CreatureStatusController.StatusScheduleController.GetHourTypeAtTimeStamp(NTTimeManager.NTTimeGame) == StatusScheduleController.HOUR_TYPE.FREETIME && this.ntTimerEntertainment.Check();
	}

	public void SetEntertainmentNotFound()
	{
		this.ntTimerEntertainment.ReInit(StatusWantController.TIME_ENTERTAINMENT);
	}

	#endregion Entertainment
}
