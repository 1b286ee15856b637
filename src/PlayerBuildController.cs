using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's build mode: nothing, placing, or removing build components. In the removing mode
/// it holds what is to be removed (blocks or power cables) in its DestroyBuildComponentsInfoTotal,
/// whose preview meshes it shows and hides with the mode. ShowRoofZone is on while the roof tab of
/// the build menu is open.
/// </summary>
public class PlayerBuildController : MonoBehaviour
{
    public enum MODE
    {
        NULL,
        BUILD,
        DESTROY
    }

    public MODE Mode = MODE.NULL;

    public bool ShowRoofZone;

    /// <summary>
    /// The build component chosen in the build menu for placing, or null.
    /// </summary>
    public ItemBuildComponent CurrentItemBuildComponent;

    /// <summary>
    /// The component to move (UIBuildComponentPanelScript.ButtonActionMove) to the next blueprint
    /// placed, or null.
    /// </summary>
    public BuildComponent BuildComponentMove;

    public DestroyBuildComponentsInfoTotal DestroyBuildComponentsInfoTotal = new DestroyBuildComponentsInfoTotal();

    private List<TerrainBlock> terrainBlocksLine = new List<TerrainBlock>();

    private TerrainBlock terrainBlockDestroyStart;

    public void Init()
    {
        DestroyBuildComponentsInfoTotal.Init();
        DestroyBuildComponentsInfoTotal.SetMode(DestroyBuildComponentsInfoTotal.MODE.BLOCK);
        ShowRoofZone = false;
        CurrentItemBuildComponent = null;
        SetMode(MODE.NULL);
    }

    /// <summary>
    /// Leaving the removing mode clears and hides its preview.
    /// </summary>
    public void SetMode(MODE mode)
    {
        if (Mode == MODE.DESTROY && mode != MODE.DESTROY)
        {
            DestroyBuildComponentsInfoTotal.Clear();
            DestroyBuildComponentsInfoTotal.SetVisible(false);
        }
        Mode = mode;
        if (Mode != MODE.BUILD)
        {
            CurrentItemBuildComponent = null;
            BuildComponentMove = null;
        }
        if (Mode == MODE.DESTROY)
        {
            DestroyBuildComponentsInfoTotal.SetVisible(true);
            DestroyBuildComponentsInfoTotal.SetCursor();
        }
    }

    /// <summary>
    /// Chooses what the removing mode removes, without switching the mode. A preview already
    /// drawn for the other kind is cleared.
    /// </summary>
    public void SetDestroyMode(DestroyBuildComponentsInfoTotal.MODE destroyMode)
    {
        if (DestroyBuildComponentsInfoTotal.Mode != destroyMode)
        {
            DestroyBuildComponentsInfoTotal.Clear();
        }
        DestroyBuildComponentsInfoTotal.SetMode(destroyMode);
        if (Mode == MODE.DESTROY)
        {
            DestroyBuildComponentsInfoTotal.SetCursor();
        }
    }

    /// <summary>
    /// Placing: a release of the left button over the ground places the chosen furniture's
    /// (or power cable's) blueprint on the block above the one clicked (where a colonist stands),
    /// a piece hung on a wall's in the block of the wall clicked;
    /// a wall's (a fence's) blueprints go on every block of the line dragged from the press to the release. A
    /// component to move goes to the blueprint placed. The server places them, a client's placement
    /// is its order to the server (BuildingManager.NTSendBuildFurnitureInfoTotalClient).
    /// After every Update, so the block at the release is this frame's.
    /// </summary>
    private void LateUpdate()
    {
        if (Mode == MODE.DESTROY && MainManager.MainPlayer != null && MainManager.MainPlayer.PlayerBuildController == this)
        {
            UpdateDestroy();
            return;
        }
        if (Mode != MODE.BUILD || CurrentItemBuildComponent == null || MainManager.MainPlayer == null || MainManager.MainPlayer.PlayerBuildController != this
            || !Input.GetMouseButtonUp(0))
        {
            return;
        }
        TerrainBlock terrainBlock = MainManager.MainPlayer.PlayerInteractController.TerrainBlockUp;
        if (CurrentItemBuildComponent.PSIBuildGeneral.FurnitureType == BuildingManager.BUILD_FURNITURE_TYPE.ON_WALL)
        {
            // a piece hung on a wall goes into the block of the wall under the mouse (over its ground)
            RaycastHit hit;
            BuildComponentWall buildComponentWall = Physics.Raycast(MainManager.MainCamera.Camera.ScreenPointToRay(Input.mousePosition), out hit, PlayerInteractController.RAY_LENGTH) ? StatusController.IsHitBuildComponentBase(hit) as BuildComponentWall : null;
            terrainBlock = buildComponentWall == null ? null : TF.TerrainBlockBottomBlock(buildComponentWall.TerrainBlock);
        }
        BuildingManager.BUILD_TYPE_TYPE buildTypeArea = CurrentItemBuildComponent.PSIBuildGeneral.BuildTypeArea;
        if (terrainBlock == null || buildTypeArea != BuildingManager.BUILD_TYPE_TYPE.POWER_CABLE && buildTypeArea != BuildingManager.BUILD_TYPE_TYPE.FURNITURE && buildTypeArea != BuildingManager.BUILD_TYPE_TYPE.CONSTRUCTION
            && buildTypeArea != BuildingManager.BUILD_TYPE_TYPE.FENCE)
        {
            return;
        }
        // a wall or a fence on the line from the press, a cable or a piece of furniture on the block alone
        TF.RecalculateTerrainBlocksZoneLine(terrainBlocksLine, buildTypeArea == BuildingManager.BUILD_TYPE_TYPE.CONSTRUCTION || buildTypeArea == BuildingManager.BUILD_TYPE_TYPE.FENCE ? MainManager.MainPlayer.PlayerInteractController.TerrainBlockDown : terrainBlock, terrainBlock, 25, 25, BuildingManager.DIRECTION_TYPE.TOP);
        if (MainManager.BuildingManager.NTSendBuildFurnitureInfoTotalClient(CurrentItemBuildComponent, terrainBlocksLine, BuildComponentMove))
        {
            BuildComponentMove = null;
        }
    }

    /// <summary>
    /// Removing: the area dragged with the left button, from the block under the mouse at the
    /// press (a component hit stands for its block) to the one under it now, is shown; at the
    /// release its components are marked to be torn down.
    /// </summary>
    private void UpdateDestroy()
    {
        RaycastHit hit;
        if (!Physics.Raycast(MainManager.MainCamera.Camera.ScreenPointToRay(Input.mousePosition), out hit, PlayerInteractController.RAY_LENGTH))
        {
            return;
        }
        TerrainBlock terrainBlock = DestroyBuildComponentsInfoTotal.GetRightTerrainBlock(hit);
        if (Input.GetMouseButtonDown(0))
        {
            terrainBlockDestroyStart = terrainBlock;
        }
        if (terrainBlockDestroyStart == null || !Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
        {
            return;
        }
        DestroyBuildComponentsInfoTotal.RecalculateTerrainBlockArea(terrainBlockDestroyStart, terrainBlock);
        DestroyBuildComponentsInfoTotal.RecalculateInfos();
        DestroyBuildComponentsInfoTotal.CreateMesh();
        if (Input.GetMouseButtonUp(0))
        {
            DestroyBuildComponentsInfoTotal.Execute();
            terrainBlockDestroyStart = null;
        }
    }

    /// <summary>
    /// The block face a hit normal points out of: the axis with the largest part decides, its sign
    /// the side.
    /// </summary>
    public BuildingManager.DIRECTION_TYPE GetRightDirectionType(Vector3 normal)
    {
        float ax = Mathf.Abs(normal.x);
        float ay = Mathf.Abs(normal.y);
        float az = Mathf.Abs(normal.z);
        if (ay >= ax && ay >= az)
        {
            return normal.y >= 0f ? BuildingManager.DIRECTION_TYPE.TOP : BuildingManager.DIRECTION_TYPE.BOTTOM;
        }
        if (ax >= az)
        {
            return normal.x >= 0f ? BuildingManager.DIRECTION_TYPE.RIGHT : BuildingManager.DIRECTION_TYPE.LEFT;
        }
        return normal.z >= 0f ? BuildingManager.DIRECTION_TYPE.FRONT : BuildingManager.DIRECTION_TYPE.BACK;
    }
}
