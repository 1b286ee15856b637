using UnityEngine;

/// <summary>
/// The swing rhythm of a creature in melee: from a start time, a swing begins every "time"
/// seconds (the weapon's melee speed) and lands "offSetTime" seconds later (the animation's hit
/// moment). Runs the same on server and clients from the synced start time and seed, so the
/// swings, the rolls (CurrentSeed) and the impacts match; damage is applied by CombatManager on
/// the server only.
/// </summary>
public class CombatMeeleController
{
	/// <summary>
	/// Seed of the hit and block rolls; CombatManager advances it with each roll.
	/// </summary>
	public int CurrentSeed;

	private long timeStampStart;
	private long swingTime = 1000L;
	private long hitOffsetTime;
	private int swingsStarted;
	private int attacksCount;

	/// <summary>
	/// Starts a new rhythm at timeStampStart; times are in seconds.
	/// </summary>
	public void ReInit(Creature creature, long timeStampStart, float time, float offSetTime, int seed)
	{
		this.timeStampStart = timeStampStart;
		// A swing needs some time, or the creature would swing without end in one frame.
		this.swingTime = System.Math.Max(1L, (long)(time * 1000f));
		this.hitOffsetTime = System.Math.Max(0L, (long)(offSetTime * 1000f));
		this.CurrentSeed = seed;
		this.swingsStarted = 0;
		this.attacksCount = 0;
	}

	/// <summary>
	/// Hits landed since ReInit.
	/// </summary>
	public int GetAttacksCount()
	{
		return this.attacksCount;
	}

	/// <summary>
	/// Starts the swing animation when a swing is due and lands the hit when its moment has come:
	/// a swing without target (an area swing) hits everything around,
	/// a normal swing the target. At most one swing start and one hit per call.
	/// </summary>
	public void Update(Creature creature, StatusController statusControllerTarget, CombatInfoMelee combatInfoMelee, Item itemWeapon)
	{
		if (creature == null || combatInfoMelee == null)
		{
			return;
		}
		long now = NTTimeManager.NTTimeGame;
		if (now >= this.timeStampStart + this.swingsStarted * this.swingTime)
		{
			CreatureAnimationController creatureAnimationController = Creature.TryGetCreatureAnimationController(creature);
			if (creatureAnimationController != null)
			{
				creatureAnimationController.TriggerAttack(CombatMeeleController.GetEquipmentType(itemWeapon), this.swingsStarted);
			}
			this.swingsStarted++;
		}
		if (this.attacksCount < this.swingsStarted && now >= this.timeStampStart + this.attacksCount * this.swingTime + this.hitOffsetTime)
		{
			StatusController statusControllerMain = Creature.TryGetStatusControllerOfCreature(creature);
			if (object.ReferenceEquals(statusControllerTarget, null))
			{
				// An area swing has no target and hits everything within RangeAOE.
				CombatManager.TryAttackMeleeAOEFromCreature(statusControllerMain, combatInfoMelee, this);
			}
			else if (!StatusController.IsSCDestroyed(statusControllerTarget))
			{
				CombatManager.TryAttackMeleeFromCreature(statusControllerMain, statusControllerTarget, combatInfoMelee, this);
			}
			this.attacksCount++;
		}
	}

	public SaveCombatMeeleController Save()
	{
		return new SaveCombatMeeleController
		{
			TimeStampStart = this.timeStampStart,
			SwingTime = this.swingTime,
			HitOffsetTime = this.hitOffsetTime,
			SwingsStarted = this.swingsStarted,
			AttacksCount = this.attacksCount,
			CurrentSeed = this.CurrentSeed
		};
	}

	public void Load(SaveCombatMeeleController save)
	{
		if (save == null)
		{
			return;
		}
		this.timeStampStart = save.TimeStampStart;
		this.swingTime = System.Math.Max(1L, save.SwingTime);
		this.hitOffsetTime = save.HitOffsetTime;
		this.swingsStarted = save.SwingsStarted;
		this.attacksCount = save.AttacksCount;
		this.CurrentSeed = save.CurrentSeed;
	}

	/// <summary>
	/// Swing animation kind: the weapon's, or a plain melee swing without one (animals, fists).
	/// </summary>
	private static EquipmentBase.EQUIPMENTTYPE GetEquipmentType(Item itemWeapon)
	{
		ItemEquipment itemEquipment = itemWeapon as ItemEquipment;
		if (itemEquipment != null)
		{
			return itemEquipment.PSIEquipment.EquipmentType;
		}
		return EquipmentBase.EQUIPMENTTYPE.MELEE;
	}
}
