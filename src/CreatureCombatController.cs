/*
 * Holds a creature's combat, hunting, fleeing and breakdown flags on top of the base
 * CombatController. The base is wired to the creature's combat info in Init, which must run before
 * any other member because most members read Creature. The state setters re-evaluate whether an
 * Npc's weapon is armed. UpdateServer advances the timers and raises the one-tick IsCheckAttack
 * and IsCheckRangeAttack pulses only while IsInCombatState is set. UpdateClient advances just two
 * timers. Save and Load store creature references as NTIdentity IDs and restore the timers.
 */
using System.Collections.Generic;
using UnityEngine;
public class CreatureCombatController : CombatController
{
	public Creature Creature;
	/// <summary>
	/// Read only by IsWFSV and written only by SetIsWFSV; Save and Load leave it out.
	/// </summary>
	private bool isWFSV;

	public bool IsInCombatState;

	public bool IsUnArmedInCombatState;

	public bool IsInHuntingState;

	public bool IsInHuntingDirectState;

	public bool IsInBreakDownState;

	public bool IsFleeing;

	public bool IsFleeingActiveRunning;

	public bool IsFleeingCaptive;

	public bool IsInMeleeCombat;

	public bool IsInRangeCombat;

	public bool IsAiming;

	public bool IsAttackingOwnBCs;

	public StatusController StatusControllerTarget;

	public CombatMeeleController CombatMeeleController = new CombatMeeleController();

	/// <summary>
	/// SetImmoAfterTimer reinitialises this timer with 25000, replacing the 10000 given here.
	/// </summary>
	public NTTimerExpire NTTimerImmoAfter = new NTTimerExpire(10000L);

	public NTTimerCoolDown NTTimerCDFlee = new NTTimerCoolDown(4000L);

	public NTTimerCoolDown NTTimerCDFleeAttackAllowed = new NTTimerCoolDown(5000L);

	/// <summary>
	/// Save stores these as NTIdentity IDs, Load resolves them back, and IsAttackedBySomeOne is
	/// true whenever the list is not empty.
	/// </summary>
	public List<StatusController> StatusControllersAttackingThisMelee = new List<StatusController>();

	/// <summary>
	/// UpdateServer clears this at the start of each call and sets it only on a call where
	/// NTTimerCheckAttack fires during combat, so it stays true for at most one update.
	/// </summary>
	public bool IsCheckAttack { get; private set; }

	public bool IsCheckRangeAttack { get; private set; }

	public NTTimerCoolDown NTTimerCheckAttack = new NTTimerCoolDown(500L);

	public NTTimerCoolDown NTTimerCheckRangeAttack = new NTTimerCoolDown(1500L);

	public NTTimerCoolDown NTTimerCombatViewDisabled = new NTTimerCoolDown(1500L);

	/// <summary>
	/// The Npc path of SetViewRange reads the Npc's attribute controller, so the view range is set
	/// after base.Init.
	/// </summary>
	public void Init(Creature creature)
	{
		this.Creature = creature;
		base.Init(global::Creature.TryGetStatusControllerOfCreature(creature), this.Creature.ItemCreature.PSICreatureCombatInfo.PSICombatInfoDefence, this.Creature.ItemCreature.PSICreatureCombatInfo.PSICombatInfoMelee, this.Creature.ItemCreature.PSICreatureCombatInfo.PSICombatInfoRange);
		this.SetViewRange(this.Creature.ItemCreature.PSICreatureCombatInfo.ViewRangeDefault);
	}

	public void Load(SaveNpcCombatController save)
	{
		this.IsInCombatState = save.SaveCombatState;
		this.IsUnArmedInCombatState = save.IsUnArmedInCombatState;
		this.IsInHuntingState = save.SaveHuntingState;
		this.IsInHuntingDirectState = save.IsInHuntingDirectState;
		this.IsInBreakDownState = save.IsInBreakDownState;
		this.IsFleeing = save.IsFleeing;
		this.IsFleeingActiveRunning = save.IsFleeingActiveRunning;
		this.IsFleeingCaptive = save.IsFleeingCaptive;
		this.IsInMeleeCombat = save.IsInMeleeCombat;
		this.IsInRangeCombat = save.IsInRangeCombat;
		this.IsAttackingOwnBCs = save.IsAttackingOwnBCs;
		// A saved ID of -1 stands for a null target.
		this.StatusControllerTarget = StatusController.GetStatusControllerOfNTIdentityID(save.StatusControllerTargetID);
		this.CombatMeeleController.Load(save.CombatMeleeController);
		this.NTTimerImmoAfter.Load(save.NTTimerImmoAfter);
		// Entries are appended to the existing list.
		for (int i = 0; i < save.StatusControllersAttackingThisMelee.Count; i++)
		{
			this.StatusControllersAttackingThisMelee.Add(StatusController.GetStatusControllerOfNTIdentityID(save.StatusControllersAttackingThisMelee[i]));
		}
		// View targets are refreshed only after the target and the attacker list have been
		// restored.
		this.CombatViewController.UpdateViewControllerTargets();
		this.NTTimerCheckAttack.Load(save.NTTimerCheckAttack);
		this.NTTimerCheckRangeAttack.Load(save.NTTimerCheckRangeAttack);
		this.IsCheckAttack = save.IsCheckAttack;
		this.IsCheckRangeAttack = save.IsCheckRangeAttack;
		this.NTTimerCombatViewDisabled.Load(save.NTTimerCombatViewDisabled);
		// NTTimerCDFlee and NTTimerCDFleeAttackAllowed are not restored here and keep their
		// current values.
		this.CombatViewController.IsViewDisabled = false;
	}

	public SaveNpcCombatController Save()
	{
		SaveNpcCombatController saveNpcCombatController = new SaveNpcCombatController
		{
			SaveCombatState = this.IsInCombatState,
			IsUnArmedInCombatState = this.IsUnArmedInCombatState,
			SaveHuntingState = this.IsInHuntingState,
			IsInHuntingDirectState = this.IsInHuntingDirectState,
			IsInBreakDownState = this.IsInBreakDownState,
			IsFleeing = this.IsFleeing,
			IsFleeingActiveRunning = this.IsFleeingActiveRunning,
			IsFleeingCaptive = this.IsFleeingCaptive,
			IsInMeleeCombat = this.IsInMeleeCombat,
			IsInRangeCombat = this.IsInRangeCombat,
			IsAttackingOwnBCs = this.IsAttackingOwnBCs,
			StatusControllerTargetID = ((this.StatusControllerTarget == null) ? -1 : this.StatusControllerTarget.GetNTIdentity().ID),
			CombatMeleeController = this.CombatMeeleController.Save(),
			NTTimerImmoAfter = this.NTTimerImmoAfter.Save(),
			NTTimerCheckAttack = this.NTTimerCheckAttack.Save(),
			NTTimerCheckRangeAttack = this.NTTimerCheckRangeAttack.Save(),
			NTTimerCombatViewDisabled = this.NTTimerCombatViewDisabled.Save(),
			IsCheckAttack = this.IsCheckAttack,
			IsCheckRangeAttack = this.IsCheckRangeAttack
		};
		for (int i = 0; i < this.StatusControllersAttackingThisMelee.Count; i++)
		{
			saveNpcCombatController.StatusControllersAttackingThisMelee.Add(this.StatusControllersAttackingThisMelee[i].GetNTIdentity().ID);
		}
		// Save also changes live state: it sets IsViewDisabled from the timer's Check result.
		this.CombatViewController.IsViewDisabled = !this.NTTimerCombatViewDisabled.Check();
		return saveNpcCombatController;
	}

	/// <summary>
	/// True while the immobilization timer is unfinished. After that, it is true only if the status
	/// controller exists and reports the creature as immobilized.
	/// </summary>
	public bool IsAfterImmobilized()
	{
		if (!this.NTTimerImmoAfter.IsFinished())
		{
			return true;
		}
		CreatureStatusController creatureStatusController = global::Creature.TryGetStatusControllerOfCreature(this.Creature);
		return creatureStatusController != null && creatureStatusController.IsImmobilized();
	}

	public void SetImmoAfterTimer(long timeStamp)
	{
		this.NTTimerImmoAfter.ReInit(timeStamp, 25000L);
	}

	public void SetImmoAfterMin()
	{
		this.NTTimerImmoAfter.ReInit(0L, 0L);
	}

	public void ReInitCombatMeeleController(long timeStampStart, float time, float offSetTime, int seed)
	{
		this.CombatMeeleController.ReInit(this.Creature, timeStampStart, time, offSetTime, seed);
		// Restarting melee also restarts the flee cooldown from the same start stamp, measured
		// against the current game time.
		this.NTTimerCDFlee.ReInit(timeStampStart, NTTimeManager.NTTimeGame, 4000L);
	}

	public void ReInitFleeAttackAllowedTimer(long timeStampStart)
	{
		this.NTTimerCDFleeAttackAllowed.ReInit(timeStampStart, NTTimeManager.NTTimeGame, 5000L);
	}

	public bool IsAttackedBySomeOne()
	{
		return this.StatusControllersAttackingThisMelee.Count != 0;
	}

	public bool IsWFSV()
	{
		return this.isWFSV;
	}

	/// <summary>
	/// ReInitFleeAttackAllowedTimer restarts the timer this checks. UpdateServer advances that
	/// timer, and so does nothing else here.
	/// </summary>
	public bool IsMeleeAttackAllowed()
	{
		return this.NTTimerCDFleeAttackAllowed.CheckWithMaxSet();
	}

	public void SetIsWFSV(bool isWFSV)
	{
		this.isWFSV = isWFSV;
	}

	public bool IsAIControllerInteractionBlocked()
	{
		// Any one of these four flags blocks AI interaction; IsFleeingActiveRunning does not.
		return this.IsFleeing || this.IsInMeleeCombat || this.IsInRangeCombat || this.IsFleeingCaptive;
	}

	public void SetFleeingState(bool state)
	{
		this.IsFleeing = state;
		this.IsFleeingActiveRunning = state;
		global::Creature.TryGetLookControllerOfCreature(this.Creature).ResetLookController();
	}

	public void SetFleeingActiveRunningState(bool state)
	{
		this.IsFleeingActiveRunning = state;
		global::Creature.TryGetLookControllerOfCreature(this.Creature).ResetLookController();
	}

	public void SetFleeingCaptive(bool value)
	{
		this.IsFleeingCaptive = value;
		global::Creature.TryGetLookControllerOfCreature(this.Creature).ResetLookController();
	}

	/// <summary>
	/// For an Npc this refreshes its UI panel if there is one and re-inits its player controller
	/// entry. View targets are refreshed only when combat starts. The armed state is recomputed in
	/// every case.
	/// </summary>
	public void SetCombatState(bool state)
	{
		this.IsInCombatState = state;
		if (this.Creature is Npc)
		{
			Npc npc = (Npc)this.Creature;
			if (npc.UITopNpcSectionMainPanelScript != null)
			{
				npc.UITopNpcSectionMainPanelScript.ReCheckCombatState();
			}
			PlayerNpcController.TryReInitExistingCreatureS(npc);
		}
		if (this.IsInCombatState)
		{
			this.CombatViewController.UpdateViewControllerTargets();
		}
		this.TryResetWeaponssArmed();
	}

	public void SetHuntingStateAction(bool state, bool isDirect)
	{
		this.IsInHuntingState = state;
		this.IsInHuntingDirectState = isDirect;
		this.TryResetWeaponssArmed();
	}

	public void SetBreakDownStateAction(bool state)
	{
		this.IsInBreakDownState = state;
		this.TryResetWeaponssArmed();
	}

	public void SetInMeleeCombatStateAction(bool state)
	{
		this.IsInMeleeCombat = state;
		this.TryResetWeaponssArmed();
	}

	public void SetIsUnArmedInCombatState(bool state)
	{
		this.IsUnArmedInCombatState = state;
		this.TryResetWeaponssArmed();
	}

	/// <summary>
	/// This depends only on a target being set, not on IsInCombatState.
	/// </summary>
	public bool IsInAnyCombat()
	{
		return this.StatusControllerTarget != null;
	}

	/// <summary>
	/// The weapon is armed when any of combat, hunting, melee or breakdown is set and the unarmed
	/// flag is clear. For example, hunting with the unarmed flag set disarms it. Creatures that are
	/// not an Npc are left untouched.
	/// </summary>
	public void TryResetWeaponssArmed()
	{
		if ((this.IsInCombatState || this.IsInHuntingState || this.IsInMeleeCombat || this.IsInBreakDownState) && !this.IsUnArmedInCombatState)
		{
			if (this.Creature is Npc)
			{
				Npc npc = (Npc)this.Creature;
				npc.NpcItemUseController.SetWeaponArmed(true);
			}
			return;
		}
		if (this.Creature is Npc)
		{
			Npc npc2 = (Npc)this.Creature;
			npc2.NpcItemUseController.SetWeaponArmed(false);
		}
	}

	public override void UpdateServer()
	{
		// The view-disabled timer advances only while the view is disabled, and the view is
		// enabled again once the timer's Check passes.
		if (this.CombatViewController.IsViewDisabled)
		{
			this.NTTimerCombatViewDisabled.Update();
			this.CombatViewController.IsViewDisabled = !this.NTTimerCombatViewDisabled.Check();
		}
		this.NTTimerCDFlee.Update();
		this.NTTimerCDFleeAttackAllowed.Update();
		// Both pulses are cleared before the timers are checked, so they never carry over into the
		// next update.
		this.IsCheckAttack = false;
		this.IsCheckRangeAttack = false;
		this.NTTimerCheckAttack.Update();
		this.NTTimerCheckRangeAttack.Update();
		// Out of combat the check timers still advance, but they are not checked and the view
		// controller is not updated.
		if (!this.IsInCombatState)
		{
			return;
		}
		if (this.NTTimerCheckAttack.CheckWithReset())
		{
			this.IsCheckAttack = true;
		}
		if (this.NTTimerCheckRangeAttack.CheckWithReset())
		{
			this.IsCheckRangeAttack = true;
		}
		this.CombatViewController.Update();
	}

	/// <summary>
	/// The client advances only these two timers and never raises the attack-check pulses.
	/// </summary>
	public override void UpdateClient()
	{
		this.NTTimerCombatViewDisabled.Update();
		this.NTTimerCDFlee.Update();
	}

	/// <summary>
	/// For an Npc the given range is passed through its attribute controller. Any other creature
	/// uses the value as given.
	/// </summary>
	public virtual void SetViewRange(float viewRange)
	{
		if (this.Creature is Npc)
		{
			this.CombatViewController.ViewRange = ((Npc)this.Creature).NpcAttributeController.GetViewRange(viewRange);
			return;
		}
		this.CombatViewController.ViewRange = viewRange;
	}

	/// <summary>
	/// Queues the two flags under the creature's NTIdentity ID; NTSetCSUpdateClient applies the
	/// same pair on the receiving side.
	/// </summary>
	public void NTSendCSUpdateClient()
	{
		MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerUpdateNpcCS.AddStateUpdate(this.Creature.NTIdentity.ID, new NTS_StateUpdateNpcCS
		{
			IsAttackingAnimals = this.CombatViewController.IsSearchAnimalsMain,
			IsAttackingOwnBCs = this.IsAttackingOwnBCs
		});
	}

	public void NTSetCSUpdateClient(NTS_StateUpdateNpcCS nts)
	{
		this.CombatViewController.IsSearchAnimalsMain = nts.IsAttackingAnimals;
		this.IsAttackingOwnBCs = nts.IsAttackingOwnBCs;
	}
}
