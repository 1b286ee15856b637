using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a click of the player does in the world: the normal selection, or placing a multiplayer
/// ping banner (MPCONTROL) of a type (default, attack, defend) for the other players: a left click
/// on the ground pings there, once the cooldown is over (NetworkPlayerManager). It also
/// remembers the rock whose menu is open, so the menu can close when the rock goes.
/// Each frame the mouse ray of the main camera gives the block under the mouse, and the blocks
/// under it when a button went down and up (what the tools' drags are made of). With no tool
/// open, a left click selects the creature, item pile, build component or construction site
/// under the mouse (a build component also when it stands on the block under it) and opens its
/// panel, else the zone there and its menu (empty ground clears the selection); a right click with a colonist selected lists its orders on the target
/// (NpcJobManager.ReInitNpcJobsSelectInfo).
/// </summary>
public class PlayerInteractController : MonoBehaviour
{
    public enum MODE
    {
        NORMAL,
        MPCONTROL
    }

    public enum MPCONTROL_MODE
    {
        NULL,
        BANNER
    }

    /// <summary>
    /// The ping buttons pass their int as this type, so the order is the buttons' order.
    /// </summary>
    public enum MPCONTROL_TYPE
    {
        BANNER_DEFAULT,
        ATTACK,
        DEFEND
    }

    public MODE Mode = MODE.NORMAL;
    public MPCONTROL_MODE MPControlMode = MPCONTROL_MODE.NULL;
    public MPCONTROL_TYPE MPControlType = MPCONTROL_TYPE.BANNER_DEFAULT;

    /// <summary>
    /// The rock whose menu is open, or null.
    /// </summary>
    public TerrainRock CurrentTerrainRock;

    /// <summary>
    /// The block under the mouse, and under it when a button last went down and up; null off
    /// the terrain.
    /// </summary>
    public TerrainBlock TerrainBlockOver;
    public TerrainBlock TerrainBlockDown;
    public TerrainBlock TerrainBlockUp;

    public const float RAY_LENGTH = 1000f;
    private const float CREATURE_HIT_RADIUS = 1f;

    public void Init()
    {
        CurrentTerrainRock = null;
        SetMode(MODE.NORMAL);
    }

    /// <summary>
    /// Back to NORMAL also ends any banner placing.
    /// </summary>
    public void SetMode(MODE mode)
    {
        Mode = mode;
        if (mode == MODE.NORMAL)
        {
            MPControlMode = MPCONTROL_MODE.NULL;
            MPControlType = MPCONTROL_TYPE.BANNER_DEFAULT;
        }
    }

    /// <summary>
    /// Starts placing a ping of the type; a mode other than NULL switches to MPCONTROL, NULL goes
    /// back to NORMAL.
    /// </summary>
    public void SetMPControlMode(MPCONTROL_MODE mpControlMode, MPCONTROL_TYPE mpControlType)
    {
        if (mpControlMode == MPCONTROL_MODE.NULL)
        {
            SetMode(MODE.NORMAL);
            return;
        }
        Mode = MODE.MPCONTROL;
        MPControlMode = mpControlMode;
        MPControlType = mpControlType;
    }

    /// <summary>
    /// Forgets the rock and closes its menu when it is the one open.
    /// </summary>
    public void TrySetTerrainRockNull(TerrainRock terrainRock)
    {
        if (terrainRock == null || CurrentTerrainRock != terrainRock)
        {
            return;
        }
        CurrentTerrainRock = null;
        MainManager.ModeChangeManager.SetModeNull();
    }

    private void Update()
    {
        if (!NTSettings.IS_SCENE_LOADED || MainManager.MainPlayer == null || MainManager.MainPlayer.PlayerInteractController != this
            || MainManager.MainCamera == null || MainManager.MainCamera.Camera == null)
        {
            return;
        }
        Ray ray = MainManager.MainCamera.Camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        bool isHit = Physics.Raycast(ray, out hit, RAY_LENGTH);
        TerrainBlockOver = isHit ? MainManager.TerrainManager.IsHitTerrainBlockOnChunk(hit) : null;
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            TerrainBlockDown = TerrainBlockOver;
        }
        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
        {
            TerrainBlockUp = TerrainBlockOver;
        }
        AIPlayerStateManager.SyncTimerCDNextMPControl.UpdateAsync();
        if (Mode == MODE.MPCONTROL && Input.GetMouseButtonDown(0) && TerrainBlockOver != null && AIPlayerStateManager.SyncTimerCDNextMPControl.Check())
        {
            AIPlayerStateManager.SyncTimerCDNextMPControl.SetMin();
            MainManager.NetworkMainManager.NetworkPlayerManager.SendAIMPControlPingClient(hit.point, MPControlType);
            SetMode(MODE.NORMAL);
        }
        if (Mode != MODE.NORMAL || MainManager.ModeChangeManager.Mode != ModeChangeManager.MODE.NULL)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Select(isHit ? hit : new RaycastHit());
        }
        else if (Input.GetMouseButtonDown(1))
        {
            Order(isHit ? hit : new RaycastHit());
        }
    }

    /// <summary>
    /// Opens the panel of what was clicked; anything else clears the selection.
    /// </summary>
    private void Select(RaycastHit hit)
    {
        Player player = MainManager.MainPlayer;
        MainManager.ModeChangeManager.SetModeNull();
        MainManager.NpcJobManager.ClearInitNpcJobsSelectInfo();
        player.PlayerNpcController.SetNull();
        player.PlayerBuildComponentController.SetNull();
        MainManager.UIManager.UICreatureGEOverviewPanelScript.gameObject.SetActive(false);
        MainManager.UIManager.UITopMainPanelScript.UITopWorkPanelScript.SetNpcSelected(null);

        Creature creature = GetCreatureHit(hit);
        ItemContainer itemContainer = GetItemContainerHit(hit);
        BuildComponentPre buildComponentPre = hit.collider == null ? null : BuildComponentPre.IsHitBuildComponentPre(hit);
        BuildComponentBase buildComponent = GetBuildComponentHit(hit);
        if (creature != null)
        {
            player.PlayerNpcController.CurrentCreature = creature;
            MainManager.UIManager.UICreatureGEOverviewPanelScript.gameObject.SetActive(true);
            MainManager.UIManager.UICreatureGEOverviewPanelScript.ReInit(creature);
            MainManager.UIManager.UICreatureCSActionsPanelScript.ReInit(creature);
            MainManager.UIManager.UITopMainPanelScript.UITopWorkPanelScript.SetNpcSelected(creature as Npc);
        }
        else if (itemContainer != null)
        {
            player.PlayerNpcController.CurrentItemContainer = itemContainer;
            MainManager.UIManager.UIMainActionMenusPanelScript.UIItemInfoMenuPanelScript.SetActive(true);
            MainManager.UIManager.UIMainActionMenusPanelScript.UIItemInfoMenuPanelScript.ReInit(itemContainer);
        }
        else if (buildComponentPre != null)
        {
            player.PlayerBuildComponentController.CurrentBuildComponent = buildComponentPre;
            player.PlayerBuildComponentController.CurrentBuildComponentPre = buildComponentPre;
            PlayerBuildComponentController.TryReInitBuildComponentOpen(buildComponentPre);
        }
        else if (buildComponent != null)
        {
            player.PlayerBuildComponentController.CurrentBuildComponent = buildComponent;
            player.PlayerBuildComponentController.CurrentBuildComponentCraft = buildComponent as BuildComponentCraft;
            player.PlayerBuildComponentController.CurrentBuildComponentPre = buildComponent as BuildComponentPre;
            PlayerBuildComponentController.TryReInitBuildComponentOpen(buildComponent);
        }
        else if (hit.collider != null)
        {
            player.PlayerZoneController.TrySelectTerrainZone(MainManager.TerrainManager.IsHitTerrainBlockOnChunk(hit));
        }
    }

    /// <summary>
    /// The selected colonist of this player gets the orders it can do on the target.
    /// </summary>
    private void Order(RaycastHit hit)
    {
        Npc npc = MainManager.MainPlayer.PlayerNpcController.CurrentCreature as Npc;
        if (npc == null || !npc.NTIdentity.IsMainOwner() || hit.collider == null)
        {
            return;
        }
        Creature creature = GetCreatureHit(hit);
        BuildComponent buildComponent = GetBuildComponentHit(hit) as BuildComponent;
        // a dead creature is its body's pile: the orders of the pile's block (the disposal, the grave)
        ItemContainer body = creature != null && Creature.TryGetStatusControllerOfCreature(creature).IsDead() ? MainManager.ItemContainerManager.GetItemContainerWithSpecialItem(creature) : null;
        // in combat a building is a target as a creature is (a test target to train at)
        MainManager.NpcJobManager.ReInitNpcJobsSelectInfo(npc, body != null ? body.TerrainBlock : MainManager.TerrainManager.IsHitTerrainBlockOnChunk(hit),
            creature != null && creature != npc ? Creature.TryGetStatusControllerOfCreature(creature) : npc.CreatureCombatController.IsInCombatState && buildComponent != null ? buildComponent.BuildComponentStatusController : null,
            buildComponent, BuildComponentPre.IsHitBuildComponentPre(hit), TerrainTree.IsHitTerrainTree(hit.collider));
    }

    /// <summary>
    /// The creature whose collider was hit, else the nearest one standing within a block of the
    /// point hit on the terrain (a creature's body).
    /// </summary>
    private static Creature GetCreatureHit(RaycastHit hit)
    {
        if (hit.collider == null)
        {
            return null;
        }
        StatusController statusController = StatusController.IsHitStatusController(hit);
        if (statusController != null && statusController.ReferencedObject is Creature)
        {
            return (Creature)statusController.ReferencedObject;
        }
        Creature nearest = null;
        float nearestDistance = CREATURE_HIT_RADIUS;
        foreach (Creature creature in GetCreatures())
        {
            Vector3 offset = Creature.TryGetMoveControllerOfCreature(creature).GetCurrentPosition() - hit.point;
            float distance = Mathf.Sqrt(offset.x * offset.x + offset.z * offset.z);
            if (distance < nearestDistance && Mathf.Abs(offset.y) < Settings.HUMANWALKHEIGHT)
            {
                nearest = creature;
                nearestDistance = distance;
            }
        }
        return nearest;
    }

    private static IEnumerable<Creature> GetCreatures()
    {
        foreach (Npc npc in NpcManager.Npcs)
        {
            yield return npc;
        }
        foreach (Animal animal in NpcManager.Animals)
        {
            yield return animal;
        }
    }

    /// <summary>
    /// The build component whose collider was hit, else the one standing on the block that was hit.
    /// </summary>
    private static BuildComponentBase GetBuildComponentHit(RaycastHit hit)
    {
        if (hit.collider == null)
        {
            return null;
        }
        BuildComponentBase buildComponent = StatusController.IsHitBuildComponentBase(hit);
        TerrainBlock terrainBlock = MainManager.TerrainManager.IsHitTerrainBlockOnChunk(hit);
        return buildComponent != null || terrainBlock == null ? buildComponent : MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentBase>(TF.TerrainBlockTopBlock(terrainBlock));
    }

    /// <summary>
    /// The item pile whose collider was hit, else the one on the block that was hit.
    /// </summary>
    private static ItemContainer GetItemContainerHit(RaycastHit hit)
    {
        if (hit.collider == null)
        {
            return null;
        }
        ItemContainer itemContainer = ItemHitListener.IsHitItemContainer(hit);
        TerrainBlock terrainBlock = MainManager.TerrainManager.IsHitTerrainBlockOnChunk(hit);
        return itemContainer != null || terrainBlock == null ? itemContainer : MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(terrainBlock);
    }
}
