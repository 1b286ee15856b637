using System.Collections.Generic;

/// <summary>
/// Status of a colonist: the creature status plus the slots a colonist is linked to (the bed it
/// owns, the bed it lies in, its grave and its spaceship seat), the damage it dealt, and day plan
/// updates from other machines.
/// </summary>
public class NpcStatusController : CreatureStatusController
{
	public NpcStatusController()
	{
	}

	public Npc Npc { get; private set; }

	/// <summary>
	/// The bed slot assigned to the colonist as its own bed (BuildComponentBed links and unlinks
	/// it); BedNpcSlotCurrent is the slot it lies in right now.
	/// </summary>
	public BedNpcSlot BedNpcSlotLinked;

	/// <summary>
	/// The spaceship seat the colonist sits in; set while its spaceship job runs.
	/// </summary>
	public BuildComponentSpaceProgram.SPNpcsInfo SPNpcSlot;

	/// <summary>
	/// The grave the colonist's body is assigned to; null while it has none.
	/// </summary>
	public BuildComponentGrave GraveNpcSlot;

	/// <summary>
	/// Damage the colonist dealt to others in combat, summed over its life.
	/// </summary>
	public float DamageDone;

	public override void Init(object referencedObject, long timeStamp)
	{
		base.Init(referencedObject, timeStamp);
		this.Npc = (Npc)referencedObject;
		this.BedNpcSlotLinked = null;
		this.SPNpcSlot = null;
		this.GraveNpcSlot = null;
		this.DamageDone = 0f;
	}

	public void AddDamageDone(float damage)
	{
		if (damage > 0f)
		{
			this.DamageDone += damage;
		}
	}

	public float GetDamageDone()
	{
		return this.DamageDone;
	}

	/// <summary>
	/// Day plan change made on another machine (one hour type a byte, from hour 0).
	/// </summary>
	public void NT_ChangeStatusScheduleControllerFromNTS(NTS_StateUpdateNpcSchedule nts)
	{
		this.StatusScheduleController.SetHourTypes((nts.HourTypes == null) ? null : new List<byte>(nts.HourTypes));
		this.Npc.UpdateUI();
	}

	/// <summary>
	/// The player sets one hour of the day plan (schedule panel): applied here at once and queued
	/// for the other machines as the whole plan.
	/// </summary>
	public void NTChangeScheduleHourType(int hour, StatusScheduleController.HOUR_TYPE hourType)
	{
		NTS_StateUpdateNpcSchedule nts = new NTS_StateUpdateNpcSchedule
		{
			NpcID = this.Npc.NTIdentity.ID,
			HourTypes = this.StatusScheduleController.GetHourTypes()
		};
		nts.HourTypes[hour] = (byte)hourType;
		this.NT_ChangeStatusScheduleControllerFromNTS(nts);
		MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerNpcSchedule.AddStateUpdate(this.Npc.NTIdentity.ID, nts);
	}
}
