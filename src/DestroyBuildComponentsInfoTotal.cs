/*
 * Builds and sends the player's demolition selection: a drag between two terrain blocks becomes a
 * list of blocks, the build components on them are gathered and each is rated valid or invalid for
 * a destroy job, and those ratings drive both the preview meshes and the network request. A caller
 * picks a MODE, resolves raycast hits with GetRightTerrainBlock, fills TerrainBlockArea with
 * RecalculateTerrainBlockArea, then calls RecalculateInfos and CreateMesh to preview, and Execute
 * to send. Holding X switches the cursor, the validity test and the request sent from creating
 * destroy jobs to removing existing ones. The info lists and dictionaries are shared state that
 * each recalculation rebuilds from scratch, and the mesh creators read them by receiving this
 * whole object.
 */
using System.Collections.Generic;
using UnityEngine;
public partial class DestroyBuildComponentsInfoTotal
{
    /// <summary>
    /// Each preview category has a Valid and an Invalid filter, so that allowed and refused targets
    /// are drawn as separate meshes. Init copies every one of these filters from the
    /// VisualisationManager, and SetVisible dereferences all of them, so Init must run before
    /// SetVisible.
    /// </summary>
    public MeshFilter MeshFilterDestroyBuildComponentsValid;

    public MeshFilter MeshFilterDestroyBuildComponentsInvalid;

    public MeshFilter MeshFilterDestroyPowerCablesValid;

    public MeshFilter MeshFilterDestroyPowerCablesInvalid;

    public MeshFilter MeshFilterDestroyRoofRoofValid;

    public MeshFilter MeshFilterDestroyRoofRoofInvalid;

    public MeshFilter MeshFilterDestroyRoofBaseValid;

    public MeshFilter MeshFilterDestroyRoofBaseInvalid;

    public MeshFilter MeshFilterDestroyFloorValid;

    public MeshFilter MeshFilterDestroyFloorInvalid;

    public MeshFilter MeshFilterDestroyWallValid;

    public MeshFilter MeshFilterDestroyWallInvalid;

    public MeshFilter MeshFilterDestroyWindowFrameValid;

    public MeshFilter MeshFilterDestroyWindowFrameInvalid;

    public MeshFilter MeshFilterDestroyDoorFrameValid;

    public MeshFilter MeshFilterDestroyDoorFrameInvalid;

    public MeshFilter MeshFilterDestroyConstructionInnerValid;

    public MeshFilter MeshFilterDestroyConstructionInnerInvalid;

    /// <summary>
    /// Owner of the player doing the demolition. Every validity test compares it against a
    /// component's NTIdentity.OwnerID through AIPlayerManager.IsBuildComponentDestroyAllowed.
    /// </summary>
    public int OwnerID;

    /// <summary>
    /// Chooses between whole build components (BLOCK) and power cables (POWERCABLE). Every public
    /// entry point branches on it.
    /// </summary>
    public MODE Mode;

    /// <summary>
    /// Only used in POWERCABLE mode. GetRightTerrainBlock sets it from the hit normal or from the
    /// hit cable, the line selection follows it, and cables are looked up by block plus this
    /// direction.
    /// </summary>
    public BuildingManager.DIRECTION_TYPE DirectionType;

    /// <summary>
    /// Blocks under the current drag. It is filled by RecalculateTerrainBlockArea and read by both
    /// recalculation methods.
    /// </summary>
    public List<TerrainBlock> TerrainBlockArea;

    /// <summary>
    /// Per-block preview state for ordinary components and empty blocks in BLOCK mode. Neighbouring
    /// entries are read back when visibility is recalculated.
    /// </summary>
    public Dictionary<TerrainBlock, TerrainBlockVisualize> TerrainBlocksVisualizeDict;

    /// <summary>
    /// Size of the selection as returned by the zone routines. It resets to (1, 0, 1) whenever the
    /// area is recalculated or cleared.
    /// </summary>
    public Vector3Int Area;

    /// <summary>
    /// Blocks whose TerrainBlocksVisualizeDict entry still needs a visibility pass once the whole
    /// dictionary has been filled.
    /// </summary>
    private List<TerrainBlock> terrainBlocksCheck;

    /// <summary>
    /// Components that the last recalculation found under the selection. Execute sends exactly this
    /// list, and IsAnyValid tests it for emptiness.
    /// </summary>
    private List<BuildComponentBase> BuildComponetsFound;

    public enum MODE
    {
        BLOCK,
        POWERCABLE
    }

    /// <summary>
    /// Every collection is created here so that later methods can clear and refill them without
    /// null checks. The capacity of 128 only preallocates space and sets no limit.
    /// </summary>
    public DestroyBuildComponentsInfoTotal()
    {
        TerrainBlockArea = new List<TerrainBlock>(128);
        BuildPowerCableInfosSingle = new List<BuildPowerCableInfoSingle>(128);
        TerrainBlocksVisualizeDict = new Dictionary<TerrainBlock, TerrainBlockVisualize>();
        BuildConstructionInfosRoof = new List<BuildConstructionInfoSingle>(128);
        BuildConstructionInfosFloor = new List<BuildConstructionInfoSingle>(128);
        BuildWallInfosWall = new Dictionary<TerrainBlock, BuildWallInfoSingle>(128);
        BuildWallInfosWindowFrame = new Dictionary<TerrainBlock, BuildWallInfoSingle>(128);
        BuildWallInfosDoorFrame = new Dictionary<TerrainBlock, BuildWallInfoSingle>(128);
        BuildConstructionInnnerInfos = new List<BuildConstructionInnerInfoSingle>(128);
        Area = Vector3Int.zero;
        terrainBlocksCheck = new List<TerrainBlock>();
        BuildComponetsFound = new List<BuildComponentBase>();
        bsCheck = new List<BuildWallInfoSingle>();
    }

    /// <summary>
    /// Must run after the VisualisationManager exists, because it fetches the preview mesh filters
    /// from there. It also sets the owner to the main player's ID.
    /// </summary>
    public void Init()
    {
        MeshFilterDestroyBuildComponentsValid = MainManager.VisualisationManager.MeshFilterDestroyBuildComponentsValid;
        MeshFilterDestroyBuildComponentsInvalid = MainManager.VisualisationManager.MeshFilterDestroyBuildComponentsInvalid;
        MeshFilterDestroyPowerCablesValid = MainManager.VisualisationManager.MeshFilterDestroyPowerCablesValid;
        MeshFilterDestroyPowerCablesInvalid = MainManager.VisualisationManager.MeshFilterDestroyPowerCablesInvalid;
        MeshFilterDestroyRoofRoofValid = MainManager.VisualisationManager.MeshFilterDestroyRoofRoofValid;
        MeshFilterDestroyRoofRoofInvalid = MainManager.VisualisationManager.MeshFilterDestroyRoofRoofInvalid;
        MeshFilterDestroyRoofBaseValid = MainManager.VisualisationManager.MeshFilterDestroyRoofBaseValid;
        MeshFilterDestroyRoofBaseInvalid = MainManager.VisualisationManager.MeshFilterDestroyRoofBaseInvalid;
        MeshFilterDestroyFloorValid = MainManager.VisualisationManager.MeshFilterDestroyFloorValid;
        MeshFilterDestroyFloorInvalid = MainManager.VisualisationManager.MeshFilterDestroyFloorInvalid;
        MeshFilterDestroyWallValid = MainManager.VisualisationManager.MeshFilterDestroyWallValid;
        MeshFilterDestroyWallInvalid = MainManager.VisualisationManager.MeshFilterDestroyWallInvalid;
        MeshFilterDestroyWindowFrameValid = MainManager.VisualisationManager.MeshFilterDestroyWindowFrameValid;
        MeshFilterDestroyWindowFrameInvalid = MainManager.VisualisationManager.MeshFilterDestroyWindowFrameInvalid;
        MeshFilterDestroyDoorFrameValid = MainManager.VisualisationManager.MeshFilterDestroyDoorFrameValid;
        MeshFilterDestroyDoorFrameInvalid = MainManager.VisualisationManager.MeshFilterDestroyDoorFrameInvalid;
        MeshFilterDestroyConstructionInnerValid = MainManager.VisualisationManager.MeshFilterDestroyConstructionInnerValid;
        MeshFilterDestroyConstructionInnerInvalid = MainManager.VisualisationManager.MeshFilterDestroyConstructionInnerInvalid;
        OwnerID = NTSettings.MAIN_OWNER_ID;
    }

    public void SetMode(MODE mode)
    {
        Mode = mode;
    }

    /// <summary>
    /// Picks one of four cursors from the mode and whether X is held, where X means removing
    /// destroy jobs. Any mode other than the two named leaves the cursor unchanged.
    /// </summary>
    public void SetCursor()
    {
        if (Mode == MODE.BLOCK)
        {
            if (MainInputManager.IS_X_PRESSED)
            {
                ModeChangeManager.SetCursor(MainManager.ModeChangeManager.CursorInfoTerrainJobDestroyBuildComponentRemove);
            }
            else
            {
                ModeChangeManager.SetCursor(MainManager.ModeChangeManager.CursorInfoTerrainJobDestroyBuildComponent);
            }
        }
        else if (Mode == MODE.POWERCABLE)
        {
            if (MainInputManager.IS_X_PRESSED)
            {
                ModeChangeManager.SetCursor(MainManager.ModeChangeManager.CursorInfoTerrainJobDestroyPowerCableRemove);
            }
            else
            {
                ModeChangeManager.SetCursor(MainManager.ModeChangeManager.CursorInfoTerrainJobDestroyPowerCable);
            }
        }
    }

    /// <summary>
    /// A null start block leaves the area empty with Area at (1, 0, 1). BLOCK mode fills
    /// TerrainBlockArea as a zone rectangle from start to end. POWERCABLE mode fills it as a line
    /// that follows DirectionType, so DirectionType must be set beforehand by GetRightTerrainBlock.
    /// </summary>
    public void RecalculateTerrainBlockArea(TerrainBlock terrainBlockStart, TerrainBlock terrainBlockEnd)
    {
        Area = new Vector3Int(1, 0, 1);
        TerrainBlockArea.Clear();
        if (terrainBlockStart != null)
        {
            if (Mode == MODE.BLOCK)
            {
                Area = TF.RecalculateTerrainBlocksZoneArea(TerrainBlockArea, terrainBlockStart, terrainBlockEnd, 10, 10, null);
            }
            else
            {
                Area = TF.RecalculateTerrainBlocksZoneLine(TerrainBlockArea, terrainBlockStart, terrainBlockEnd, 25, 25, DirectionType);
            }
        }
    }

    /// <summary>
    /// Turns a raycast hit into the block the selection should anchor on. It tries a chunk hit
    /// first and a collider hit second, then lets a hit build component override the terrain
    /// result.
    /// </summary>
    public TerrainBlock GetRightTerrainBlock(RaycastHit hit)
    {
        TerrainBlock tb = MainManager.TerrainManager.IsHitTerrainBlockOnChunk(hit);
        if (tb == null)
        {
            tb = MainManager.TerrainManager.IsHitTerrainBlockInCollider(hit);
        }
        // The (bool)(Object) casts below use Unity's object truth test, so a missing or destroyed
        // component counts as false and is skipped.
        BuildComponentBase b = StatusController.IsHitBuildComponentBase(hit);
        if (Mode == MODE.BLOCK)
        {
            // In BLOCK mode a terrain hit is lifted to its top block.
            if (tb != null)
            {
                tb = TF.TerrainBlockTopBlock(tb);
            }
            // Cables, door frames, on-wall items, windows and wall-slot components resolve to the
            // top block of the block they stand on. The first four checks compare exact types,
            // whereas the wall-slot check uses "as", so subclasses of the wall-slot types also
            // match.
            if (((bool)(Object)b) && (b.GetType() == typeof(BuildComponentPrePowerCable) || b.GetType() == typeof(BuildComponentPowerCable)))
            {
                tb = TF.TerrainBlockTopBlock(b.TerrainBlock);
            }
            else if (((bool)(Object)b) && (b.GetType() == typeof(BuildComponentDoorFrame) || b.GetType() == typeof(BuildComponentPreDoorFrame)))
            {
                tb = TF.TerrainBlockTopBlock(b.TerrainBlock);
            }
            else if (((bool)(Object)b) && (b.GetType() == typeof(BuildComponentOnWall) || b.GetType() == typeof(BuildComponentPreOnWall)))
            {
                tb = TF.TerrainBlockTopBlock(b.TerrainBlock);
            }
            else if (((bool)(Object)b) && (b.GetType() == typeof(BuildComponentWindow) || b.GetType() == typeof(BuildComponentPreWindow)))
            {
                tb = TF.TerrainBlockTopBlock(b.TerrainBlock);
            }
            else if ((bool)(Object)b && ((bool)(Object)(b as BuildComponentWallSlotComponent) || (bool)(Object)(b as BuildComponentPreWallSlotComponent)))
            {
                tb = TF.TerrainBlockTopBlock(b.TerrainBlock);
            }
            else if ((bool)(Object)b)
            {
                tb = b.TerrainBlock;
            }
        }
        // The direction is first derived from the surface normal. If the hit is a built cable or a
        // planned cable, that cable's own direction and block replace it, so dragging from an
        // existing cable stays on its plane.
        if (Mode == MODE.POWERCABLE)
        {
            DirectionType = MainManager.MainPlayer.PlayerBuildController.GetRightDirectionType(hit.normal);
            if ((bool)(Object)b && b.GetType() == typeof(BuildComponentPowerCable))
            {
                DirectionType = ((BuildComponentPowerCable)(object)b).BuildPowerCableInfoSingle.DirectionType;
                tb = ((BuildComponentPowerCable)(object)b).TerrainBlock;
            }
            if ((bool)(Object)b && b.GetType() == typeof(BuildComponentPrePowerCable))
            {
                DirectionType = ((BuildComponentPrePowerCable)(object)b).BuildPowerCableInfoSingle.DirectionType;
                tb = ((BuildComponentPrePowerCable)(object)b).TerrainBlock;
            }
        }
        return tb;
    }

    /// <summary>
    /// Dispatches to the sender for the current mode. Each sender recalculates first, so the
    /// request always reflects the current area and X state, not a possibly stale preview.
    /// </summary>
    public void Execute()
    {
        if (Mode == MODE.BLOCK)
        {
            ExecuteBlocks();
        }
        else if (Mode == MODE.POWERCABLE)
        {
            ExecutePowerCables();
        }
    }

    /// <summary>
    /// A selection that contains no components sends nothing. Otherwise the found list goes out as
    /// a create request, or as a remove request while X is held, and is then emptied so that
    /// IsAnyValid turns false.
    /// </summary>
    public void ExecuteBlocks()
    {
        RecalculateDestroyBlockInfosSingle();
        if (BuildComponetsFound.Count == 0)
        {
            return;
        }
        if (!MainInputManager.IS_X_PRESSED)
        {
            TerrainJobManager.NTSendTerrainJobDestroyBuildComponentCreateClient(BuildComponetsFound);
        }
        else
        {
            TerrainJobManager.NTSendTerrainJobDestroyBuildComponentRemoveClient(BuildComponetsFound);
        }
        BuildComponetsFound.Clear();
    }

    /// <summary>
    /// Same flow as ExecuteBlocks, except that the cable info list is also emptied, which leaves
    /// nothing for the cable preview mesh to draw.
    /// </summary>
    public void ExecutePowerCables()
    {
        RecalculateDestroyPowerCablesInfosSingle();
        if (BuildComponetsFound.Count == 0)
        {
            return;
        }
        if (!MainInputManager.IS_X_PRESSED)
        {
            TerrainJobManager.NTSendTerrainJobDestroyBuildComponentCreateClient(BuildComponetsFound);
        }
        else
        {
            TerrainJobManager.NTSendTerrainJobDestroyBuildComponentRemoveClient(BuildComponetsFound);
        }
        BuildComponetsFound.Clear();
        BuildPowerCableInfosSingle.Clear();
    }

    /// <summary>
    /// Refreshes the preview data for the current mode without sending anything. Call it before
    /// CreateMesh.
    /// </summary>
    public void RecalculateInfos()
    {
        if (Mode == MODE.BLOCK)
        {
            RecalculateDestroyBlockInfosSingle();
        }
        else if (Mode == MODE.POWERCABLE)
        {
            RecalculateDestroyPowerCablesInfosSingle();
        }
    }

    /// <summary>
    /// For each selected block, it first looks for a built cable at that block and DirectionType.
    /// Failing that, it looks for a planned cable under the key from BMF.GetPCKey.
    /// </summary>
    public void RecalculateDestroyPowerCablesInfosSingle()
    {
        BuildPowerCableInfosSingle.Clear();
        BuildComponetsFound.Clear();
        foreach (TerrainBlock item in TerrainBlockArea)
        {
            BuildComponentBase buildComponent = MainManager.BuildingManager.BuildPowerManager.GetBuildComponentPowerCableOfTerrainBlock(item, DirectionType);
            if (buildComponent == null)
            {
                string pcKey = BMF.GetPCKey(item, DirectionType);
                if (MainManager.BuildingManager.BuildPreManager.BuildComponentsPrePowerCable.ContainsKey(pcKey))
                {
                    buildComponent = MainManager.BuildingManager.BuildPreManager.BuildComponentsPrePowerCable[pcKey];
                }
            }
            // When a block holds no cable, it still gets an invalid placeholder info with
            // IsNullObject set, all four connectors STRAIGHT_CLOSED and an offset at the block
            // centre, so that the preview marks the spot. No component is added, so Execute
            // ignores the block.
            if (buildComponent == null)
            {
                PowerCableConnectorInfo pcInfo = new PowerCableConnectorInfo
                {
                    ConnectorTypeB = BuildComponentPowerCable.PC_CONNECTOR_TYPE.STRAIGHT_CLOSED,
                    ConnectorTypeF = BuildComponentPowerCable.PC_CONNECTOR_TYPE.STRAIGHT_CLOSED,
                    ConnectorTypeL = BuildComponentPowerCable.PC_CONNECTOR_TYPE.STRAIGHT_CLOSED,
                    ConnectorTypeR = BuildComponentPowerCable.PC_CONNECTOR_TYPE.STRAIGHT_CLOSED,
                    MidRotationType = BuildComponentBase.ROATATION_TYPE.DEG_0,
                    MidType = BuildComponentPowerCable.PC_MID_TYPE.ALL
                };
                BuildPowerCableInfosSingle.Add(new BuildPowerCableInfoSingle
                {
                    TerrainBlock = item,
                    DirectionType = DirectionType,
                    IsBuildingValid = false,
                    OffSet = new Vector3(0.5f, 0.5f, 0.5f),
                    PowerCableConnectorInfo = pcInfo,
                    OwnerID = OwnerID,
                    IsNullObject = true
                });
                continue;
            }
            TerrainJobDestroyBuildComponent alreadyExistingJob = TerrainJobManager.CheckIfTerrainJobDestroyBuildComponentAlreadyExists(buildComponent);
            // Without X, the component qualifies only when it has no destroy job yet. With X, it
            // qualifies only when it already has one. For example, X held on a cable without a job
            // gives false, and the cable is drawn invalid.
            bool destroyCondition = alreadyExistingJob == null && !MainInputManager.IS_X_PRESSED || alreadyExistingJob != null && MainInputManager.IS_X_PRESSED;
            if (buildComponent.GetType() == typeof(BuildComponentPowerCable))
            {
                BuildPowerCableInfoSingle buildPowerCableInfoSingle = ((BuildComponentPowerCable)(object)buildComponent).BuildPowerCableInfoSingle;
                // The cable's info is rechecked for visibility by ref before its validity is set.
                // The adjusted copy is then stored in the preview list, so the component itself is
                // not written back.
                MainManager.TerrainManager.TerrainBlockVisManager.RecheckVisibilitySingle(ref buildPowerCableInfoSingle);
                // Valid only when this owner may destroy the cable's owner's components and the
                // job condition above holds.
                buildPowerCableInfoSingle.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponent.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildPowerCableInfosSingle.Add(buildPowerCableInfoSingle);
                BuildComponetsFound.Add(buildComponent);
            }
            if (buildComponent.GetType() == typeof(BuildComponentPrePowerCable))
            {
                BuildPowerCableInfoSingle buildPowerCableInfoSingle2 = ((BuildComponentPrePowerCable)(object)buildComponent).BuildPowerCableInfoSingle;
                MainManager.TerrainManager.TerrainBlockVisManager.RecheckVisibilitySingle(ref buildPowerCableInfoSingle2);
                buildPowerCableInfoSingle2.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponent.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildPowerCableInfosSingle.Add(buildPowerCableInfoSingle2);
                BuildComponetsFound.Add(buildComponent);
            }
        }
    }

    /// <summary>
    /// Rebuilds every BLOCK-mode preview collection from TerrainBlockArea in three phases. It first
    /// sorts each component into a category, then recalculates block visibility, then recalculates
    /// wall-type visibility. The later phases run only after all entries exist, because they
    /// inspect neighbours.
    /// </summary>
    public void RecalculateDestroyBlockInfosSingle()
    {
        TerrainBlocksVisualizeDict.Clear();
        BuildConstructionInfosRoof.Clear();
        BuildConstructionInfosFloor.Clear();
        BuildWallInfosWall.Clear();
        BuildWallInfosWindowFrame.Clear();
        BuildWallInfosDoorFrame.Clear();
        BuildConstructionInnnerInfos.Clear();
        terrainBlocksCheck.Clear();
        BuildComponetsFound.Clear();
        foreach (TerrainBlock item2 in TerrainBlockArea)
        {
            BuildComponentBase buildComponentBase = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentBase>(item2);
            // An empty block is drawn as an invalid white block and queued for the visibility
            // pass.
            if (buildComponentBase == null)
            {
                terrainBlocksCheck.Add(item2);
                TerrainBlocksVisualizeDict.Add(item2, new TerrainBlockVisualize
                {
                    TerrainBlock = item2,
                    IsValid = false,
                    Color = Color.white
                });
                continue;
            }
            // A component that covers several blocks is reached once per block. This check keeps
            // it from being counted and sent more than once, which also keeps the keyed Add calls
            // below from meeting the same wall twice.
            if (BuildComponetsFound.Contains(buildComponentBase))
            {
                continue;
            }
            BuildComponetsFound.Add(buildComponentBase);
            TerrainJobDestroyBuildComponent alreadyExistingJob = TerrainJobManager.CheckIfTerrainJobDestroyBuildComponentAlreadyExists(buildComponentBase);
            // True when creating a job where none exists, or when removing one while X is held.
            // Example: no existing job and X not held gives true, while an existing job and X not
            // held gives false.
            bool destroyCondition = alreadyExistingJob == null && !MainInputManager.IS_X_PRESSED || alreadyExistingJob != null && MainInputManager.IS_X_PRESSED;
            bool isBuildComponentTooHotForDestroyJob = TerrainJobManager.IsBuildComponentTooHotToForDestroyJob(buildComponentBase as BuildComponent);
            bool isBuildComponentForbidden = TerrainJobManager.IsBuildComponentDestroyForbidden(buildComponentBase as BuildComponent);
            bool isBlocked = TerrainJobManager.IsBuildComponentDestroyJobBlocked(buildComponentBase as BuildComponent);
            // A component too hot to destroy records CONSTRUCTION_TOO_HOT with BIC, whatever
            // category it falls into below.
            if (isBuildComponentTooHotForDestroyJob)
            {
                BIC.Add(BIC.BUILD_INVALID_REASON.CONSTRUCTION_TOO_HOT);
            }
            // Roofs, foundations, wall-type pieces, doors and windows, whether built or planned,
            // go into category-specific infos that their own mesh creators draw. Each is valid
            // only when destroying across owners is allowed and the job condition holds.
            if ((bool)(Object)(buildComponentBase as BuildComponentRoof))
            {
                BuildConstructionInfoSingle buildConstructionInfoSingle = ((BuildComponentRoof)(object)buildComponentBase).BuildConstructionInfoSingle;
                buildConstructionInfoSingle.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildConstructionInfosRoof.Add(buildConstructionInfoSingle);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentPreRoof))
            {
                BuildConstructionInfoSingle buildConstructionInfoSingle2 = ((BuildComponentPreRoof)(object)buildComponentBase).BuildConstructionInfoSingle;
                buildConstructionInfoSingle2.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildConstructionInfosRoof.Add(buildConstructionInfoSingle2);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentFoundation))
            {
                BuildConstructionInfoSingle buildConstructionInfoSingle3 = ((BuildComponentFoundation)(object)buildComponentBase).BuildConstructionInfoSingle;
                buildConstructionInfoSingle3.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildConstructionInfosFloor.Add(buildConstructionInfoSingle3);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentPreFoundation))
            {
                BuildConstructionInfoSingle buildConstructionInfoSingle4 = ((BuildComponentPreFoundation)(object)buildComponentBase).BuildConstructionInfoSingle;
                buildConstructionInfoSingle4.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildConstructionInfosFloor.Add(buildConstructionInfoSingle4);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentWall))
            {
                BuildWallInfoSingle buildWallInfoSingle = ((BuildComponentWall)(object)buildComponentBase).BuildWallInfoSingle;
                buildWallInfoSingle.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                // Wall-type infos are keyed by their TerrainBlock, so RecheckVisibilityWall can
                // find neighbours by block. Dictionary.Add throws if that block is already present
                // in the same dictionary.
                BuildWallInfosWall.Add(buildWallInfoSingle.TerrainBlock, buildWallInfoSingle);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentPreWall))
            {
                BuildWallInfoSingle buildWallInfoSingle2 = ((BuildComponentPreWall)(object)buildComponentBase).BuildWallInfoSingle;
                buildWallInfoSingle2.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildWallInfosWall.Add(buildWallInfoSingle2.TerrainBlock, buildWallInfoSingle2);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentPreWindowFrame))
            {
                BuildWallInfoSingle buildWallInfoSingle3 = ((BuildComponentPreWindowFrame)(object)buildComponentBase).BuildWallInfoSingle;
                buildWallInfoSingle3.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildWallInfosWindowFrame.Add(buildWallInfoSingle3.TerrainBlock, buildWallInfoSingle3);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentWindowFrame))
            {
                BuildWallInfoSingle buildWallInfoSingle4 = ((BuildComponentWindowFrame)(object)buildComponentBase).BuildWallInfoSingle;
                buildWallInfoSingle4.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildWallInfosWindowFrame.Add(buildWallInfoSingle4.TerrainBlock, buildWallInfoSingle4);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentDoorFrame))
            {
                BuildWallInfoSingle buildWallInfoSingle5 = ((BuildComponentDoorFrame)(object)buildComponentBase).BuildWallInfoSingle;
                buildWallInfoSingle5.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildWallInfosDoorFrame.Add(buildWallInfoSingle5.TerrainBlock, buildWallInfoSingle5);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentPreDoorFrame))
            {
                BuildWallInfoSingle buildWallInfoSingle6 = ((BuildComponentPreDoorFrame)(object)buildComponentBase).BuildWallInfoSingle;
                buildWallInfoSingle6.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildWallInfosDoorFrame.Add(buildWallInfoSingle6.TerrainBlock, buildWallInfoSingle6);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentDoor))
            {
                // Doors and windows get a freshly created inner info, of type DOOR or WINDOW,
                // built from the component's block and rotation.
                BuildConstructionInnerInfoSingle buildConstructionInnerInfoSingle = BuildConstructionInnerInfoSingle.CreateInfo(BuildConstructionInnerInfoSingle.TYPE.DOOR, buildComponentBase.TerrainBlock, buildComponentBase.RotationType);
                buildConstructionInnerInfoSingle.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildConstructionInnnerInfos.Add(buildConstructionInnerInfoSingle);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentPreDoor))
            {
                BuildConstructionInnerInfoSingle buildConstructionInnerInfoSingle2 = BuildConstructionInnerInfoSingle.CreateInfo(BuildConstructionInnerInfoSingle.TYPE.DOOR, buildComponentBase.TerrainBlock, buildComponentBase.RotationType);
                buildConstructionInnerInfoSingle2.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildConstructionInnnerInfos.Add(buildConstructionInnerInfoSingle2);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentWindow))
            {
                BuildConstructionInnerInfoSingle buildConstructionInnerInfoSingle3 = BuildConstructionInnerInfoSingle.CreateInfo(BuildConstructionInnerInfoSingle.TYPE.WINDOW, buildComponentBase.TerrainBlock, buildComponentBase.RotationType);
                buildConstructionInnerInfoSingle3.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildConstructionInnnerInfos.Add(buildConstructionInnerInfoSingle3);
            }
            else if ((bool)(Object)(buildComponentBase as BuildComponentPreWindow))
            {
                BuildConstructionInnerInfoSingle buildConstructionInnerInfoSingle4 = BuildConstructionInnerInfoSingle.CreateInfo(BuildConstructionInnerInfoSingle.TYPE.WINDOW, buildComponentBase.TerrainBlock, buildComponentBase.RotationType);
                buildConstructionInnerInfoSingle4.IsBuildingValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && destroyCondition;
                BuildConstructionInnnerInfos.Add(buildConstructionInnerInfoSingle4);
            }
            else
            {
                // Every other component is drawn block by block over all the blocks it affects.
                // Its validity is stricter: it needs no existing job at all, and the component
                // must not be too hot, forbidden or blocked. destroyCondition is not used here.
                foreach (TerrainBlock item in buildComponentBase.TerrainBlockBuildResultInfo.TerrainBlocksAffected)
                {
                    terrainBlocksCheck.Add(item);
                    TerrainBlocksVisualizeDict.Add(item, new TerrainBlockVisualize
                    {
                        TerrainBlock = item,
                        IsValid = AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, OwnerID) && alreadyExistingJob == null && !isBuildComponentTooHotForDestroyJob && !isBuildComponentForbidden && !isBlocked,
                        Color = Color.white
                    });
                }
            }
        }
        // Visibility for each queued block is computed against the complete dictionary, which is
        // why this loop runs only after every entry has been added. Each result is written back
        // under the same key.
        foreach (TerrainBlock item3 in terrainBlocksCheck)
        {
            TerrainBlockVisualize result = TerrainBlocksVisualizeDict[item3];
            MainManager.TerrainManager.TerrainBlockVisManager.RecalculateVisibility(ref result, TerrainBlocksVisualizeDict);
            TerrainBlocksVisualizeDict[item3] = result;
        }
        // A dictionary cannot be assigned to while it is being enumerated, so the updated infos
        // are first gathered in bsCheck and written back by key in a separate loop. The same
        // pattern repeats for window frames and door frames.
        bsCheck.Clear();
        foreach (KeyValuePair<TerrainBlock, BuildWallInfoSingle> wallEntry in BuildWallInfosWall)
        {
            BuildWallInfoSingle wallInfo = wallEntry.Value;
            RecheckVisibilityWall(ref wallInfo, BMF.WALL_TYPE.WALL);
            bsCheck.Add(wallInfo);
        }
        for (int i = 0; i < bsCheck.Count; i++)
        {
            BuildWallInfosWall[bsCheck[i].TerrainBlock] = bsCheck[i];
        }
        bsCheck.Clear();
        foreach (KeyValuePair<TerrainBlock, BuildWallInfoSingle> windowFrameEntry in BuildWallInfosWindowFrame)
        {
            BuildWallInfoSingle windowFrameInfo = windowFrameEntry.Value;
            RecheckVisibilityWall(ref windowFrameInfo, BMF.WALL_TYPE.WIN);
            bsCheck.Add(windowFrameInfo);
        }
        for (int i = 0; i < bsCheck.Count; i++)
        {
            BuildWallInfosWindowFrame[bsCheck[i].TerrainBlock] = bsCheck[i];
        }
        bsCheck.Clear();
        foreach (KeyValuePair<TerrainBlock, BuildWallInfoSingle> doorFrameEntry in BuildWallInfosDoorFrame)
        {
            BuildWallInfoSingle doorFrameInfo = doorFrameEntry.Value;
            RecheckVisibilityWall(ref doorFrameInfo, BMF.WALL_TYPE.DOOR);
            bsCheck.Add(doorFrameInfo);
        }
        for (int i = 0; i < bsCheck.Count; i++)
        {
            BuildWallInfosDoorFrame[bsCheck[i].TerrainBlock] = bsCheck[i];
        }
    }

    /// <summary>
    /// Adjusts a wall-type info by ref according to which of its four side neighbours are also in
    /// the selection. Only the wall and window-frame dictionaries count as neighbours, with walls
    /// taking priority, so door frames never count.
    /// </summary>
    public void RecheckVisibilityWall(ref BuildWallInfoSingle b, BMF.WALL_TYPE wallType)
    {
        TerrainBlock tbFront = TF.TerrainBlockFrontBlock(b.TerrainBlock);
        TerrainBlock tbRight = TF.TerrainBlockRightBlock(b.TerrainBlock);
        TerrainBlock tbBack = TF.TerrainBlockBackBlock(b.TerrainBlock);
        TerrainBlock tbLeft = TF.TerrainBlockLeftBlock(b.TerrainBlock);
        BuildWallInfoSingle biwF = (BuildWallInfosWall.ContainsKey(tbFront) ? BuildWallInfosWall[tbFront] : (BuildWallInfosWindowFrame.ContainsKey(tbFront) ? BuildWallInfosWindowFrame[tbFront] : BuildWallInfoSingle.Null()));
        BuildWallInfoSingle biwR = (BuildWallInfosWall.ContainsKey(tbRight) ? BuildWallInfosWall[tbRight] : (BuildWallInfosWindowFrame.ContainsKey(tbRight) ? BuildWallInfosWindowFrame[tbRight] : BuildWallInfoSingle.Null()));
        BuildWallInfoSingle biwB = (BuildWallInfosWall.ContainsKey(tbBack) ? BuildWallInfosWall[tbBack] : (BuildWallInfosWindowFrame.ContainsKey(tbBack) ? BuildWallInfosWindowFrame[tbBack] : BuildWallInfoSingle.Null()));
        BuildWallInfoSingle biwL = (BuildWallInfosWall.ContainsKey(tbLeft) ? BuildWallInfosWall[tbLeft] : (BuildWallInfosWindowFrame.ContainsKey(tbLeft) ? BuildWallInfosWindowFrame[tbLeft] : BuildWallInfoSingle.Null()));
        BuildComponentBase bcWallF = null;
        BuildComponentBase bcWallR = null;
        BuildComponentBase bcWallB = null;
        BuildComponentBase bcWallL = null;
        BuildComponentBase bcWallNull = null;
        BuildComponentBase bcWindowFrameF = null;
        BuildComponentBase bcWindowFrameR = null;
        BuildComponentBase bcWindowFrameB = null;
        BuildComponentBase bcWindowFrameL = null;
        // A neighbour that is present in the selection is looked up again in the block database,
        // separately as a wall and as a window frame. Neighbours outside the selection stay null.
        if (!biwF.IsNull)
        {
            bcWallF = MainManager.TerrainBlockInfoDataBase.GetEntryOfType<BuildComponentWall>(tbFront);
        }
        if (!biwR.IsNull)
        {
            bcWallR = MainManager.TerrainBlockInfoDataBase.GetEntryOfType<BuildComponentWall>(tbRight);
        }
        if (!biwB.IsNull)
        {
            bcWallB = MainManager.TerrainBlockInfoDataBase.GetEntryOfType<BuildComponentWall>(tbBack);
        }
        if (!biwL.IsNull)
        {
            bcWallL = MainManager.TerrainBlockInfoDataBase.GetEntryOfType<BuildComponentWall>(tbLeft);
        }
        if (!biwF.IsNull)
        {
            bcWindowFrameF = MainManager.TerrainBlockInfoDataBase.GetEntryOfType<BuildComponentWindowFrame>(tbFront);
        }
        if (!biwR.IsNull)
        {
            bcWindowFrameR = MainManager.TerrainBlockInfoDataBase.GetEntryOfType<BuildComponentWindowFrame>(tbRight);
        }
        if (!biwB.IsNull)
        {
            bcWindowFrameB = MainManager.TerrainBlockInfoDataBase.GetEntryOfType<BuildComponentWindowFrame>(tbBack);
        }
        if (!biwL.IsNull)
        {
            bcWindowFrameL = MainManager.TerrainBlockInfoDataBase.GetEntryOfType<BuildComponentWindowFrame>(tbLeft);
        }
        // Both sets of four neighbours are reoriented by the info's RotationType. The extra slots
        // in these calls all receive the shared bcWallNull variable.
        BMF.RotateByRotationType(b.RotationType, ref bcWallF, ref bcWallNull, ref bcWallR, ref bcWallNull, ref bcWallB, ref bcWallNull, ref bcWallL, ref bcWallNull);
        BMF.RotateByRotationType(b.RotationType, ref bcWindowFrameF, ref bcWallNull, ref bcWindowFrameR, ref bcWallNull, ref bcWindowFrameB, ref bcWallNull, ref bcWindowFrameL, ref bcWallNull);
        if (wallType == BMF.WALL_TYPE.WALL)
        {
            BMF.CheckWallVisibility(ref b, bcWallF, bcWallR, bcWallB, bcWallL, bcWindowFrameF, bcWindowFrameR, bcWindowFrameB, bcWindowFrameL);
        }
        else if (wallType == BMF.WALL_TYPE.WIN)
        {
            // Window frames are checked against their right and left neighbours only. Walls and
            // door frames are checked against all four sides.
            BMF.CheckWindowVisibility(ref b, bcWallR, bcWallL, bcWindowFrameR, bcWindowFrameL);
        }
        if (wallType == BMF.WALL_TYPE.DOOR)
        {
            BMF.CheckDoorFrameVisibility(ref b, bcWallF, bcWallR, bcWallB, bcWallL, bcWindowFrameF, bcWindowFrameR, bcWindowFrameB, bcWindowFrameL);
        }
    }

    /// <summary>
    /// Draws the data from the last RecalculateInfos. BLOCK mode rebuilds the generic, roof, floor,
    /// wall, window-frame, door-frame and inner meshes, while POWERCABLE mode rebuilds only the
    /// cable mesh.
    /// </summary>
    public void CreateMesh()
    {
        if (Mode == MODE.BLOCK)
        {
            TerrainMeshCreator.CreateDestroyBuildComponentsMesh(this);
            TerrainMeshCreator.CreateDestroyBuildComponentsRoofMesh(this);
            TerrainMeshCreator.CreateDestroyBuildComponentsFloorMesh(this);
            TerrainMeshCreator.CreateDestroyBuildComponentsWallMesh(this);
            TerrainMeshCreator.CreateDestroyBuildComponentsWindowFrameMesh(this);
            TerrainMeshCreator.CreateDestroyBuildComponentsDoorFrameMesh(this);
            TerrainMeshCreator.CreateDestroyBuildConstructionInnerMesh(this);
        }
        else if (Mode == MODE.POWERCABLE)
        {
            TerrainMeshCreator.CreateDestroyPowerCablesMesh(this);
        }
    }

    /// <summary>
    /// Empties the area and all preview data, then rebuilds every mesh for both modes from that
    /// empty data, so no preview from either mode remains on screen. BuildComponetsFound is not
    /// emptied here.
    /// </summary>
    public void Clear()
    {
        Area = new Vector3Int(1, 0, 1);
        TerrainBlockArea.Clear();
        TerrainBlocksVisualizeDict.Clear();
        BuildPowerCableInfosSingle.Clear();
        BuildConstructionInfosRoof.Clear();
        BuildConstructionInfosFloor.Clear();
        BuildWallInfosWall.Clear();
        BuildWallInfosWindowFrame.Clear();
        BuildWallInfosDoorFrame.Clear();
        BuildConstructionInnnerInfos.Clear();
        TerrainMeshCreator.CreateDestroyBuildComponentsMesh(this);
        TerrainMeshCreator.CreateDestroyPowerCablesMesh(this);
        TerrainMeshCreator.CreateDestroyBuildComponentsRoofMesh(this);
        TerrainMeshCreator.CreateDestroyBuildComponentsFloorMesh(this);
        TerrainMeshCreator.CreateDestroyBuildComponentsWallMesh(this);
        TerrainMeshCreator.CreateDestroyBuildComponentsWindowFrameMesh(this);
        TerrainMeshCreator.CreateDestroyBuildComponentsDoorFrameMesh(this);
        TerrainMeshCreator.CreateDestroyBuildConstructionInnerMesh(this);
    }

    /// <summary>
    /// Shows or hides all eighteen preview mesh objects at once, whatever the mode.
    /// </summary>
    public void SetVisible(bool isVisisble)
    {
        MeshFilterDestroyBuildComponentsValid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyBuildComponentsInvalid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyPowerCablesValid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyPowerCablesInvalid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyRoofRoofValid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyRoofRoofInvalid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyRoofBaseValid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyRoofBaseInvalid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyFloorValid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyFloorInvalid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyWallValid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyWallInvalid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyWindowFrameValid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyWindowFrameInvalid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyDoorFrameValid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyDoorFrameInvalid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyConstructionInnerValid.gameObject.SetActive(isVisisble);
        MeshFilterDestroyConstructionInnerInvalid.gameObject.SetActive(isVisisble);
    }

    /// <summary>
    /// True while the found list is non-empty, meaning that the last recalculation found at least
    /// one component that Execute has not yet sent. It does not check whether those components were
    /// rated valid.
    /// </summary>
    public bool IsAnyValid()
    {
        if (BuildComponetsFound.Count != 0)
        {
            return true;
        }
        return false;
    }
}
