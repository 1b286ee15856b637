using System.Collections.Generic;

/// <summary>
/// A creature's day plan: one HOUR_TYPE for each of the 24 in-game hours. Job searches read it to
/// decide between work and free time (NpcJobManager). Schedules come from item data and AI create
/// infos as one byte per hour, starting at hour 0.
/// </summary>
public class StatusScheduleController
{
	/// <summary>
	/// Stored as bytes in schedules, so the order is part of the data format.
	/// </summary>
	public enum HOUR_TYPE : byte
	{
		WORK,
		FREETIME,
		SLEEP
	}

	public const int HOURS_PER_DAY = 24;

	private HOUR_TYPE[] hourTypes = new HOUR_TYPE[StatusScheduleController.HOURS_PER_DAY];

	/// <summary>
	/// Takes a schedule of one byte per hour; hours the schedule does not cover are work hours.
	/// </summary>
	public void SetHourTypes(List<byte> schedules)
	{
		for (int i = 0; i < StatusScheduleController.HOURS_PER_DAY; i++)
		{
			this.hourTypes[i] = (schedules != null && i < schedules.Count) ? (HOUR_TYPE)schedules[i] : HOUR_TYPE.WORK;
		}
	}

	/// <summary>
	/// The plan as SetHourTypes takes it: one byte per hour, from hour 0.
	/// </summary>
	public byte[] GetHourTypes()
	{
		byte[] schedules = new byte[StatusScheduleController.HOURS_PER_DAY];
		for (int i = 0; i < StatusScheduleController.HOURS_PER_DAY; i++)
		{
			schedules[i] = (byte)this.hourTypes[i];
		}
		return schedules;
	}

	public HOUR_TYPE GetHourTypeAtTimeStamp(long timeStamp)
	{
		return this.hourTypes[NTTimeManager.GetHourAtTimeStamp(timeStamp)];
	}
}
