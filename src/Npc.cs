using UnityEngine;

/// <summary>
/// Root creature component of a colonist (or of an AI player's settler). It owns all colonist
/// controllers, starts them in a fixed order and calls them each server or client tick, and turns
/// networked status changes (death, immobilization, revival) into job, look and animation changes.
/// The serialized controller references must be assigned on the prefab before Init runs.
/// </summary>
public class Npc : Creature
{
	[SerializeField]
	public NpcMoveController NpcMoveController;

	[SerializeField]
	public NpcAnimationController NpcAnimationController;

	[SerializeField]
	public NpcJobController NpcJobController;

	[SerializeField]
	public CreatureCombatController CreatureCombatController;

	[SerializeField]
	public NpcStatusController NpcStatusController;

	[SerializeField]
	public NpcLookController NpcLookController;

	[SerializeField]
	public NpcItemUseController NpcItemUseController;

	[SerializeField]
	public NpcAttributeController NpcAttributeController;

	[SerializeField]
	public NpcInteractController NpcInteractController;

	[SerializeField]
	public NpcTradeController NpcTradeController;

	[SerializeField]
	public NpcRelationShipController NpcRelationShipController;

	[SerializeField]
	public NpcEffectController NpcEffectController;

	[SerializeField]
	public NpcQuestController NpcQuestController;

	/// <summary>
	/// Name panel over the colonist's head; set by NpcManager when the colonist is registered.
	/// </summary>
	public UIIconNpcNamePanelScript UIIconNpcNamePanelScript;

	/// <summary>
	/// The work progress bar of the name panel, kept here so jobs reach it directly.
	/// </summary>
	public UIIconWorkProgressPanelScript UIIconWorkProgressPanelScript;

	/// <summary>
	/// The colonist's row in the top work panel; only colonists of the main owner have one, so
	/// it is null for all others.
	/// </summary>
	public UITopNpcSectionMainPanelScript UITopNpcSectionMainPanelScript;

	/// <summary>
	/// Debug switch (console command "jobschedule"): the job search logs its sections for this
	/// colonist.
	/// </summary>
	public bool IS_DEBUG_JOBSECTIONS;

	/// <summary>
	/// The init info the colonist was made from (name, look, skills); a save keeps it.
	/// </summary>
	public NpcInitInfo NpcInitInfo;

	public Npc()
	{
	}

	#region Init

	/// <summary>
	/// The status controller is started first and is the only one that keeps the timestamp
	/// besides the relationship controller. The base controllers are linked last, once every
	/// colonist controller knows its owner.
	/// </summary>
	public override void Init(long timeStamp)
	{
		this.NpcStatusController.Init(this, timeStamp);
		this.NpcMoveController.Init(this);
		this.NpcAnimationController.Init(this);
		this.NpcJobController.Init(this);
		this.CreatureCombatController.Init(this);
		this.NpcLookController.Init(this);
		this.NpcItemUseController.Init(this);
		this.NpcAttributeController.Init(this);
		this.NpcInteractController.Init(this);
		this.NpcTradeController.Init(this);
		this.NpcRelationShipController.Init(this, timeStamp);
		this.NpcEffectController.Init(this);
		this.NpcQuestController.Init(this);
		base.LinkBaseControllers(this);
		Log.Writeln(Log.INIT, "Npc: " + base.gameObject.name);
	}

	/// <summary>
	/// Runs before Init, on start and on load: takes name, gender, age, look, skills and start
	/// position from the init info. ItemCreature must be set already, because the maximum age
	/// comes from its status info.
	/// </summary>
	public void ReInitFromNpcInitInfoPreInit(NpcInitInfo npcInitInfo, long timeStamp)
	{
		this.NpcInitInfo = npcInitInfo;
		this.CreatureControlInfo.FirstName = npcInitInfo.FirstName;
		this.CreatureControlInfo.LastName = npcInitInfo.LastName;
		this.CreatureControlInfo.Gender = npcInitInfo.Gender;
		this.NpcStatusController.InitPre(npcInitInfo.Age, this.ItemCreature.PSICreatureStatusInfo.MaxAge, timeStamp);
		this.NpcLookController.ReInitFromNpcInitInfo(npcInitInfo);
		this.NpcAttributeController.ReInitSkillsFromNpcInitInfo(npcInitInfo);
		base.transform.position = npcInitInfo.StartPosition;
		// The scene object is named after the colonist, so log lines and the hierarchy show it.
		base.gameObject.name = this.CreatureControlInfo.GetFullName();
	}

	/// <summary>
	/// Runs after Init, only for new colonists: the traits of the init info go to the attribute
	/// controller, where NpcTraitManager.InitNpcOnStart picks them up next.
	/// </summary>
	public void ReInitFromNpcInitInfoPostInit(NpcInitInfo npcInitInfo, long timeStamp)
	{
		this.NpcAttributeController.ReInitTraitsFromNpcInitInfo(npcInitInfo, timeStamp);
	}

	#endregion Init

	#region Update

	/// <summary>
	/// Movement, attributes, look, dialogs, needs and job update first. The job step can destroy the
	/// colonist, so combat and work effects are skipped on that frame.
	/// </summary>
	public override void UpdateCreatureServer()
	{
		base.UpdateCreatureServer();
		this.NpcMoveController.UpdateNpcMoveController();
		this.NpcAttributeController.UpdateAttributeController();
		this.NpcLookController.UpdateNpcLookController();
		this.NpcInteractController.UpdateNpcInteractController();
		this.NpcStatusController.UpdateStatusController();
		this.NpcJobController.UpdateNpcJobControllerServer();
		if (this.NpcStatusController.IsDestroyed)
		{
			return;
		}
		this.CreatureCombatController.UpdateServer();
		this.NpcEffectController.UpdateCreatureEffectController();
	}

	public override void LateUpdateCreatureServer()
	{
		base.LateUpdateCreatureServer();
		this.NpcAnimationController.LateUpdateAnimationController();
	}

	/// <summary>
	/// Same order and early exit as the server tick, with the client variants of the job and
	/// combat updates.
	/// </summary>
	public override void UpdateCreatureClient()
	{
		base.UpdateCreatureClient();
		this.NpcMoveController.UpdateNpcMoveController();
		this.NpcAttributeController.UpdateAttributeController();
		this.NpcLookController.UpdateNpcLookController();
		this.NpcInteractController.UpdateNpcInteractController();
		this.NpcStatusController.UpdateStatusController();
		this.NpcJobController.UpdateNpcJobControllerClient();
		if (this.NpcStatusController.IsDestroyed)
		{
			return;
		}
		this.CreatureCombatController.UpdateClient();
		this.NpcEffectController.UpdateCreatureEffectController();
	}

	public override void LateUpdateCreatureClient()
	{
		base.LateUpdateCreatureClient();
		this.NpcAnimationController.LateUpdateAnimationController();
	}

	/// <summary>
	/// The game speed goes to the animator, the status timers and the equipped weapons, so their
	/// timing stays in step.
	/// </summary>
	public override void SetAllSpeeds(float speed)
	{
		this.NpcAnimationController.SetFloatSpeed(speed);
		this.NpcStatusController.SetAllSpeeds(speed);
		this.NpcItemUseController.SetAllSpeeds();
	}

	#endregion Update

	#region Status

	/// <summary>
	/// Turns a networked main state into the local change. Unknown values are ignored.
	/// </summary>
	public override void SetCreatureMainStatusUpdate(NTS_CreatureStatusState nts)
	{
		StatusController.STATE state = (StatusController.STATE)nts.Type;
		if (state == StatusController.STATE.DEAD)
		{
			this.Kill(nts.IsInBed);
		}
		else if (state == StatusController.STATE.IMMOBILIZED)
		{
			this.Immobilize(nts.IsInBed);
		}
		else if (state == StatusController.STATE.NORMAL)
		{
			this.SetAlive();
		}
	}

	/// <summary>
	/// Debug revival (console command "r"): a dead or immobilized colonist gets full health and
	/// the normal state again, and the change runs through the same path as a networked one.
	/// </summary>
	public void Resurrect()
	{
		if (!this.NpcStatusController.IsDead() && !this.NpcStatusController.IsImmobilized())
		{
			return;
		}
		this.NpcStatusController.State = StatusController.STATE.NORMAL;
		this.NpcStatusController.CurrentHealth = this.NpcStatusController.MaxHealth;
		this.SetCreatureMainStatusUpdate(new NTS_CreatureStatusState
		{
			TimeStamp = NTTimeManager.NTTimeGame,
			Type = (byte)StatusController.STATE.NORMAL,
			SEIDMortal = -1,
			KillType = 0,
			IsInBed = CreatureJobOffState.IsInBed(this)
		});
	}

	/// <summary>
	/// The index -1 selects the generic alive pose; the ground job of a dead or immobilized
	/// colonist is ended so it looks for work again.
	/// </summary>
	private void SetAlive()
	{
		if (this.NpcJobController.CurrentJob is CreatureJobOffState && !CreatureJobOffState.IsInBed(this))
		{
			this.NpcJobController.SetNewNpcJob(null, JobBase.JOB_FINISHREASON_ISNOTIMMOBOLIZED);
		}
		this.NpcLookController.ResetLookController();
		this.NpcAnimationController.SetAlive(-1);
		this.UpdateTools();
		this.UpdateUI();
	}

	/// <summary>
	/// A colonist lying in a bed stays there (its bed job shows the immobilized pose); one on the
	/// ground gets the ground job, which sets the pose itself.
	/// </summary>
	private void Immobilize(bool isInBed)
	{
		if (!isInBed || !CreatureJobOffState.IsInBed(this))
		{
			CreatureJobOffState.CreateInstantGround(this, CreatureJobOffState.TYPE.IMMOBILIZED);
		}
		this.StopAiming();
		this.NpcLookController.ResetLookController();
		this.UpdateTools();
		this.UpdateUI();
	}

	/// <summary>
	/// The ground job stops the current work first (a colonist dying in bed keeps its bed), then
	/// aiming ends and look and animation switch to dead; the UI is refreshed last.
	/// </summary>
	private void Kill(bool isInBed)
	{
		if (!isInBed || !CreatureJobOffState.IsInBed(this))
		{
			CreatureJobOffState.CreateInstantGround(this, CreatureJobOffState.TYPE.DEAD);
		}
		this.StopAiming();
		this.NpcLookController.SetDead();
		this.NpcAnimationController.SetDead(this.NpcAnimationController.GetDeadIndex());
		this.UpdateTools();
		this.UpdateUI();
	}

	/// <summary>
	/// A colonist that goes down stops aiming; the name panel shows aiming, so it must exist.
	/// </summary>
	private void StopAiming()
	{
		if (this.CreatureCombatController.IsAiming && this.UIIconNpcNamePanelScript != null)
		{
			this.NpcItemUseController.SetAimingAtTimeStamp(false, NTTimeManager.NTTimeGame, 0);
		}
	}

	#endregion Status

	#region UI

	/// <summary>
	/// Refreshes the player-side creature listing, the name panel and the top work row where they
	/// exist.
	/// </summary>
	public override void UpdateUI()
	{
		PlayerNpcController.TryReInitExistingCreatureS(this);
		if (this.UIIconNpcNamePanelScript != null)
		{
			this.UIIconNpcNamePanelScript.ReInit(this);
		}
		if (this.UITopNpcSectionMainPanelScript != null)
		{
			this.UITopNpcSectionMainPanelScript.ReInit(this);
		}
	}

	/// <summary>
	/// Refreshes what the colonist's top row shows of its tools and weapons after combat state or
	/// equipment changed. Only colonists of the main owner have that row.
	/// </summary>
	public void UpdateTools()
	{
		if (this.UITopNpcSectionMainPanelScript == null)
		{
			return;
		}
		this.UITopNpcSectionMainPanelScript.ReCheckCombatState();
		this.UITopNpcSectionMainPanelScript.RecheckWeapons();
		this.UITopNpcSectionMainPanelScript.RecheckJobButtons();
	}

	/// <summary>
	/// Applies the trait schedules on top of the colonist's day plan (the status controller starts
	/// from the item's default plan) and refreshes the schedule shown in the top row.
	/// </summary>
	public void UpdateSchedules()
	{
		NpcTraitManager.TryMakeTraitSchedulesAfterReAssign(this, NTTimeManager.NTTimeGame);
		if (this.UITopNpcSectionMainPanelScript != null)
		{
			this.UITopNpcSectionMainPanelScript.ReInit(this);
		}
	}

	#endregion UI

	#region Visibility

	/// <summary>
	/// After the base reset, the visibility is applied again only when it flipped.
	/// </summary>
	public override void ResetTranparency()
	{
		base.ResetTranparency();
		if (this.isVisibilityChanged)
		{
			this.SetVisible(this.currentVisibility);
		}
	}

	/// <summary>
	/// Visibility goes to the body, the carried and equipped items and the work tool.
	/// </summary>
	public override void SetVisible(bool isVisible)
	{
		this.NpcLookController.SetVisible(isVisible);
		this.NpcItemUseController.SetVisibile(isVisible);
		this.NpcEffectController.SetVisible(isVisible);
		this.NpcStatusController.SetVisible(isVisible);
	}

	#endregion Visibility

	public override void OnLinkAction(object linkedObject)
	{
		base.OnLinkAction(linkedObject);
		this.NpcStatusController.OnLinkItemActon(linkedObject);
	}
}
