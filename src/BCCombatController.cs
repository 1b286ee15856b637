/*
 * Combat controller for a turret-style build component: it is set up from the component's status
 * controller and gun range, saves its current target as a network identity ID, and advances by
 * forwarding updates to the view controller.
 */
using UnityEngine;

public class BCCombatController : CombatController
{
    public StatusController StatusControllerTarget;

    /// <summary>
    /// Turrets do not search for other turrets as targets; a turret's range values are its gun's.
    /// </summary>
    public void Init(BuildComponent buildComponent)
    {
        Init(buildComponent.BuildComponentStatusController, null, null, ((ItemBuildComponentTurret)buildComponent.ItemBuildComponent).PSICombatInfoRange);
        CombatViewController.IsSearchTurrets = false;
    }

    public void Load(SaveBCCombatController save)
    {
        // A saved ID of -1 means there is no target; any other ID is resolved back to its status
        // controller.
        StatusControllerTarget = save.NTIdentidyIDTarget == -1 ? null : StatusController.GetStatusControllerOfNTIdentityID(save.NTIdentidyIDTarget);
    }

    public SaveBCCombatController Save()
    {
        SaveBCCombatController save = new SaveBCCombatController()
        {
            NTIdentidyIDTarget = StatusControllerTarget == null ? -1 : StatusControllerTarget.GetNTIdentity().ID,
        };

        return save;
    }

    public void UpdateBCCombatController()
    {
        CombatViewController.Update();
    }
}
