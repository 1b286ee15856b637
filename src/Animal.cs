/*
 * Builds an animal creature out of separate controllers and drives them each frame, in one form
 * for the server and one for the client. Init passes the animal to every controller, then links
 * the base controllers. InitFromItem and ReInitFromAnimalInitInfoPreInit fill in the name, gender
 * and age from item data and init info. The update methods run movement, attributes, look, status
 * and job in a fixed order, and stop before combat once status reports the creature destroyed.
 * Network status messages become dead, immobilized or alive transitions, and each one resets look,
 * animation and UI.
 */
using System;
using UnityEngine;

public class Animal : Creature
{
    /// <summary>
    /// Every serialized controller below must be assigned before Init runs, because Init calls each
    /// of them without a null check.
    /// </summary>
    [SerializeField] public AnimalMoveController AnimalMoveController;
    [SerializeField] public AnimalAnimationContoller AnimalAnimationContoller;
    [SerializeField] public AnimalJobController AnimalJobController;
    [SerializeField] public CreatureCombatController CreatureCombatController;
    [SerializeField] public AnimalStatusController AnimalStatusController;
    [SerializeField] public AnimalLookController AnimalLookController;
    [SerializeField] public AnimalItemUseController AnimalItemUseController;
    [SerializeField] public AnimalAttributeController AnimalAttributeController;
    [SerializeField] public AnimalRangeAttackController AnimalRangeAttackController;
    [SerializeField] public CreatureStaticPositionController CreatureStaticPositionController;

    /// <summary>
    /// Optional health icon panel. SetVisible, UpdateUI and the work-progress helpers check it for
    /// null before use.
    /// </summary>
    public UIIconHealthPanelScript UIIconHealthPanelScript;

    public override void Init(long timeStamp)
    {
        // Status is initialized first and is the only controller that receives the timestamp; the
        // others get just the animal reference.
        AnimalStatusController.Init(this, timeStamp);
        AnimalMoveController.Init(this);
        AnimalAnimationContoller.Init(this);
        AnimalJobController.Init(this);
        CreatureCombatController.Init(this);
        AnimalLookController.Init(this);
        AnimalItemUseController.Init(this);
        AnimalAttributeController.Init(this);
        AnimalRangeAttackController.Init(this);
        CreatureStaticPositionController.Init(this);

        // Runs after every controller's Init, so the base class links controllers that already
        // hold their Animal reference.
        LinkBaseControllers(this);

        Log.Writeln(Log.INIT, "Animal: " + gameObject.name);
    }

    public void InitFromItem(ItemCreature item)
    {
        // ReInitFromAnimalInitInfoPreInit reads MaxAge through ItemCreature, so ItemCreature must
        // be set before that call.
        ItemCreature = item;
        CreatureControlInfo.FirstName = item.PSIItem.Title;
    }

    public void ReInitFromAnimalInitInfoPreInit(AnimalInitInfo npcInitInfo, long timeStamp)
    {
        // Age comes from the init info and the age ceiling from the creature item's status data;
        // the first name then overrides the item title set in InitFromItem.
        AnimalStatusController.InitPre(npcInitInfo.Age, ItemCreature.PSICreatureStatusInfo.MaxAge, timeStamp);
        CreatureControlInfo.FirstName = npcInitInfo.FirstName;
        CreatureControlInfo.Gender = npcInitInfo.Gender;

        gameObject.name = CreatureControlInfo.FirstName;
    }

    /// <summary>
    /// The speed reaches only the animator's FloatSpeed parameter, status and static position;
    /// movement, job and combat controllers are not told.
    /// </summary>
    public override void SetAllSpeeds(float speed)
    {
        AnimalAnimationContoller.SetFloatSpeed(speed);
        AnimalStatusController.SetAllSpeeds(speed);
        CreatureStaticPositionController.SetAllSpeeds(speed);
    }

    /// <summary>
    /// Movement, attributes, look, status and job update first. The job step can destroy the creature, so
    /// combat, ranged attack and static position are skipped on that frame.
    /// </summary>
    public override void UpdateCreatureServer()
    {
        base.UpdateCreatureServer();

        AnimalMoveController.UpdateNpcMoveController();
        AnimalAttributeController.UpdateAttributeController();
        AnimalLookController.UpdateAnimalLookController();
        AnimalStatusController.UpdateStatusController();
        AnimalJobController.UpdateNpcJobControllerServer();
        
        if (AnimalStatusController.IsDestroyed)
        {
            return;
        }

        CreatureCombatController.UpdateServer();
        AnimalRangeAttackController.UpdateServer();
        CreatureStaticPositionController.UpdateServer();
    }

    public override void LateUpdateCreatureServer()
    {
        AnimalAnimationContoller.LateUpdateAnimationController();
        CreatureStaticPositionController.LateUpdateServer();
    }

    /// <summary>
    /// Same order and the same destroyed cutoff as the server path, but the job and the combat,
    /// ranged and static-position steps use their client variants.
    /// </summary>
    public override void UpdateCreatureClient()
    {
        base.UpdateCreatureClient();

        AnimalMoveController.UpdateNpcMoveController();
        AnimalAttributeController.UpdateAttributeController();
        AnimalLookController.UpdateAnimalLookController();
        AnimalStatusController.UpdateStatusController();
        AnimalJobController.UpdateNpcJobControllerClient();

        if (AnimalStatusController.IsDestroyed)
        {
            return;
        }

        CreatureCombatController.UpdateClient();
        AnimalRangeAttackController.UpdateClient();
        CreatureStaticPositionController.UpdateClient();
    }

    /// <summary>
    /// Unlike the server variant, this calls the base late update before the head pose and
    /// static-position steps.
    /// </summary>
    public override void LateUpdateCreatureClient()
    {
        base.LateUpdateCreatureClient();

        AnimalAnimationContoller.LateUpdateAnimationController();
        CreatureStaticPositionController.LateUpdateClient();
    }

    public override void SetCreatureMainStatusUpdate(NTS_CreatureStatusState nts)
    {
        // The raw network type is cast to the status enum. A value other than DEAD, IMMOBILIZED or
        // NORMAL matches no branch and changes nothing.
        StatusController.STATE state = (StatusController.STATE)nts.Type;

        if(state == StatusController.STATE.DEAD)
        {
            Kill();
        }
        else if (state == StatusController.STATE.IMMOBILIZED)
        {
            Immobilize();
        }
        else if (state == StatusController.STATE.NORMAL)
        {
            SetAlive(nts.TimeStamp);
        }
    }

    private void SetAlive(long timeStamp)
    {
        // Passing -1 drops the item-layer weight to 0, which hands the pose back to the base
        // animator layer.
        AnimalLookController.ResetLookController();

        AnimalAnimationContoller.SetAlive(-1);

        UpdateUI();
    }

    private void Immobilize()
    {
        // Puts the creature into an off-job state of type IMMOBILIZED. The wounded animation index
        // comes from the item when it opts in to item layer indices, and is -1 otherwise.
        CreatureJobOffState.CreateInstantGround(this, CreatureJobOffState.TYPE.IMMOBILIZED);

        AnimalLookController.ResetLookController();

        AnimalAnimationContoller.SetImmobilized(AnimalAnimationContoller.GetImmobilizedIndex());
        CreatureStaticPositionController.ResetJump();

        UpdateUI();
    }

    private void Kill()
    {
        // Dying does everything Immobilize does, except that look is set to dead rather than
        // reset. It also drops any hunt terrain job that targets this animal and removes its
        // health panel.
        CreatureJobOffState.CreateInstantGround(this, CreatureJobOffState.TYPE.DEAD);

        AnimalLookController.SetDead();

        AnimalAnimationContoller.SetDead(AnimalAnimationContoller.GetDeadIndex());
        CreatureStaticPositionController.ResetJump();

        TerrainJobManager.TryDestroyTerrainJobHuntFromKill(this);
        MainManager.UIManager.UIIconsOverviewPanel.DestroyUIIconHealthPanelScript(UIIconHealthPanelScript);

        UpdateUI();
    }

    public override void UpdateUI()
    {
        // Refreshes this creature in the player NPC controller first, then the status display on
        // the health panel if one exists.
        PlayerNpcController.TryReInitExistingCreatureS(this);

        if (UIIconHealthPanelScript != null)
        {
            UIIconHealthPanelScript.ReInitStatusChange();
        }
    }

    public override void DestroyCreature()
    {
        base.DestroyCreature();

        CreatureStaticPositionController.DestroyCreature();
    }

    public override bool IsInteractionBlocked()
    {
        return base.IsInteractionBlocked();
    }

    public override void ResetTranparency()
    {
        // After the base resets transparency, a stored visibility override is applied again
        // through SetVisible. isVisibilityChanged and currentVisibility come from the base class.
        base.ResetTranparency();

        if (isVisibilityChanged)
        {
            SetVisible(currentVisibility);
        }
    }

    public override void OnLinkAction(object linkedObject)
    {
        base.OnLinkAction(linkedObject);

        AnimalStatusController.OnLinkItemActon(linkedObject);
    }

    public override void SetVisible(bool isVisible)
    {
        // Visibility goes to look, status and the health panel together, so they stay in step.
        AnimalLookController.SetVisible(isVisible);

        AnimalStatusController.SetVisible(isVisible);

        if (UIIconHealthPanelScript != null)
        {
            UIIconHealthPanelScript.IsVisible = isVisible;
        }
    }


    /// <summary>
    /// These jump and static queries all come straight from the static position controller.
    /// </summary>
    public override bool IsStatic()
    {
        return CreatureStaticPositionController.IsStatic();
    }

    public override bool IsStaticSpawnDespawn()
    {
        return CreatureStaticPositionController.IsStaticSpawnDespawn();
    }

    public override bool IsCanBreakThroughConstructions()
    {
        return CreatureStaticPositionController.IsCanBreakThroughConstruction();
    }

    public override int GetJumpRangeNavSearch()
    {
        return CreatureStaticPositionController.GetRangeNavSearch();
    }

    public override int GetJumpRangeDefaultSearch()
    {
        return CreatureStaticPositionController.GetRangeDefaultSearch();
    }

    /// <summary>
    /// The work-progress helpers below do nothing when the animal has no health panel.
    /// </summary>
    public void TryReInitWorkPanelFalse()
    {
        if (UIIconHealthPanelScript != null)
        {
            UIIconHealthPanelScript.UIIconWorkProgressPanelScript.ReInitFalse();
        }
    }

    public void TryReInitWorkPanelTrue(float fillAmount)
    {
        if (UIIconHealthPanelScript != null)
        {
            UIIconHealthPanelScript.UIIconWorkProgressPanelScript.ReInitTrue(fillAmount);
        }
    }

    public void TryReInitWorkSetFillAmount(float fillAmount)
    {
        if (UIIconHealthPanelScript != null)
        {
            UIIconHealthPanelScript.UIIconWorkProgressPanelScript.SetFillAmount(fillAmount);
        }
    }

    public void TryReInitWorkIcon(Sprite sprite0, Sprite sprite1)
    {
        if (UIIconHealthPanelScript != null)
        {
            UIIconHealthPanelScript.UIIconWorkProgressPanelScript.SetIcon(sprite0, sprite1);
        }
    }
}

/// <summary>
/// Adds no members to CreatureControlInfo.
/// </summary>
[Serializable]
public class AnimalControlInfo : CreatureControlInfo
{

}
