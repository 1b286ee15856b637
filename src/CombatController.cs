using UnityEngine;

/// <summary>
/// Base of everything that fights (creatures: CreatureCombatController, turrets:
/// BCCombatController). It holds the view that searches targets and the final combat values
/// (defence, melee, range) the combat formulas in CombatManager read.
/// The final values are worked out from the fighter's own values (Init, from its item data) and
/// what it holds: a weapon replaces its own melee and range values and adds its defence, a shield
/// (block) adds its defence. A final value left null means the fighter has no such combat (a
/// turret has no defence or melee of its own).
/// </summary>
public class CombatController : MonoBehaviour
{
	public CombatViewController CombatViewController = new CombatViewController();

	public PSICombatInfoDefence CombatInfoDefenceFinal;

	public CombatInfoMelee CombatInfoMeleeFinal;

	public CombatInfoRange CombatInfoRangeFinal;

	/// <summary>
	/// Set for animals that can shoot (AnimalRangeAttackController).
	/// </summary>
	public bool IsRangeAttackAnimal;

	private PSICombatInfoDefence psiDefenceOwn;
	private PSICombatInfoMelee psiMeleeOwn;
	private PSICombatInfoRange psiRangeOwn;

	private PSICombatInfoDefence psiDefenceWeapon;
	private PSICombatInfoMelee psiMeleeWeapon;
	private PSICombatInfoRange psiRangeWeapon;

	private PSICombatInfoDefence psiDefenceBlock;

	/// <summary>
	/// Links the view to the fighter's status controller and takes the fighter's own combat values.
	/// </summary>
	public void Init(StatusController statusController, PSICombatInfoDefence psiCombatInfoDefence, PSICombatInfoMelee psiCombatInfoMelee, PSICombatInfoRange psiCombatInfoRange)
	{
		this.CombatViewController.StatusController = statusController;
		this.psiDefenceOwn = psiCombatInfoDefence;
		this.psiMeleeOwn = psiCombatInfoMelee;
		this.psiRangeOwn = psiCombatInfoRange;
		this.psiDefenceWeapon = null;
		this.psiMeleeWeapon = null;
		this.psiRangeWeapon = null;
		this.psiDefenceBlock = null;
		this.RecalculateFinal();
	}

	/// <summary>
	/// A melee weapon was equipped (or, with nulls, the weapon was put away).
	/// </summary>
	public void SetCombatInfoMelee(PSICombatInfoDefence psiCombatInfoDefence, PSICombatInfoMelee psiCombatInfoMelee)
	{
		this.psiDefenceWeapon = psiCombatInfoDefence;
		this.psiMeleeWeapon = psiCombatInfoMelee;
		this.psiRangeWeapon = null;
		this.RecalculateFinal();
	}

	/// <summary>
	/// A ranged weapon was equipped (or, with nulls, the weapon was put away); ranged weapons have
	/// melee values for close combat too.
	/// </summary>
	public void SetCombatInfoRange(PSICombatInfoDefence psiCombatInfoDefence, PSICombatInfoMelee psiCombatInfoMelee, PSICombatInfoRange psiCombatInfoRange)
	{
		this.psiDefenceWeapon = psiCombatInfoDefence;
		this.psiMeleeWeapon = psiCombatInfoMelee;
		this.psiRangeWeapon = psiCombatInfoRange;
		this.RecalculateFinal();
	}

	/// <summary>
	/// A shield was equipped (or, with null, taken off).
	/// </summary>
	public void SetCombatInfoBlock(PSICombatInfoDefence psiCombatInfoDefence)
	{
		this.psiDefenceBlock = psiCombatInfoDefence;
		this.RecalculateFinal();
	}

	/// <summary>
	/// True when the fighter attacks at range now: one holding a ranged weapon, a turret, or an
	/// animal that can shoot.
	/// </summary>
	public bool IsRangeAttack()
	{
		if (this.psiRangeWeapon != null)
		{
			return true;
		}
		object fighter = (this.CombatViewController.StatusController == null) ? null : this.CombatViewController.StatusController.ReferencedObject;
		if (fighter is BuildComponentTurret)
		{
			return true;
		}
		return this.IsRangeAttackAnimal;
	}

	/// <summary>
	/// Server tick: the view searches its targets. Creatures replace this with their own timers.
	/// </summary>
	public virtual void UpdateServer()
	{
		this.CombatViewController.Update();
	}

	/// <summary>
	/// Client tick. Targets are chosen on the server, so the base has nothing to do here.
	/// </summary>
	public virtual void UpdateClient()
	{
	}

	/// <summary>
	/// The combat controller of a damage dealer: a creature's, a turret's, or one on the object
	/// itself; null for anything that does not fight (an explosion, a falling tree).
	/// </summary>
	public static CombatController TryGetCombatControllerOfObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is CombatController)
		{
			return (CombatController)obj;
		}
		if (obj is Creature)
		{
			return Creature.TryGetCombatControllerOfCreature(obj);
		}
		if (obj is BuildComponentTurret)
		{
			return ((BuildComponentTurret)obj).BCCombatController;
		}
		Component component = obj as Component;
		if (component != null)
		{
			return component.GetComponent<CombatController>();
		}
		return null;
	}

	/// <summary>
	/// Weapon values replace the fighter's own melee and range values; all defences add up. The
	/// final values are copies, so changing them does not change item data.
	/// </summary>
	private void RecalculateFinal()
	{
		this.CombatInfoDefenceFinal = CombatController.AddDefence(CombatController.AddDefence(CombatController.AddDefence(null, this.psiDefenceOwn), this.psiDefenceWeapon), this.psiDefenceBlock);
		PSICombatInfoMelee psiMelee = (this.psiMeleeWeapon != null) ? this.psiMeleeWeapon : this.psiMeleeOwn;
		PSICombatInfoRange psiRange = (this.psiRangeWeapon != null) ? this.psiRangeWeapon : this.psiRangeOwn;
		this.CombatInfoMeleeFinal = (psiMelee == null) ? null : CombatInfoMelee.Create(psiMelee);
		this.CombatInfoRangeFinal = (psiRange == null) ? null : CombatInfoRange.Create(psiRange);
	}

	/// <summary>
	/// sum + add as a new defence; null when both are null.
	/// </summary>
	private static PSICombatInfoDefence AddDefence(PSICombatInfoDefence sum, PSICombatInfoDefence add)
	{
		if (add == null)
		{
			return sum;
		}
		PSICombatInfoDefence result = (sum == null) ? new PSICombatInfoDefence() : sum;
		result.WeaponMeleeDefence += add.WeaponMeleeDefence;
		result.WeaponRangeDefence += add.WeaponRangeDefence;
		result.WeaponExplosionDefence += add.WeaponExplosionDefence;
		result.WeaponFireDefence += add.WeaponFireDefence;
		result.WeaponPoisoningDefence += add.WeaponPoisoningDefence;
		result.WeaponMeleeShieldDefence += add.WeaponMeleeShieldDefence;
		result.WeaponRangeShieldDefence += add.WeaponRangeShieldDefence;
		result.WeaponExplosionShieldDefence += add.WeaponExplosionShieldDefence;
		result.WeaponFireShieldDefence += add.WeaponFireShieldDefence;
		result.WeaponPoisoningShieldDefence += add.WeaponPoisoningShieldDefence;
		return result;
	}
}
