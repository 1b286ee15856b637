using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build mode functions shared by build components and blueprints: whether a component is gone,
/// keys of power cable places, turning neighbour sets into a component's own frame, setting up the
/// shape info of construction parts and finding where a worker stands to build a floor or roof.
/// </summary>
public static class BMF
{
    /// <summary>
    /// Wall kinds the wall visibility is checked for.
    /// </summary>
    public enum WALL_TYPE { WALL, WIN, DOOR }

    /// <summary>
    /// How far below a floor or roof a worker may stand to build it.
    /// </summary>
    public const int MAX_CONSTRUCTION_REACH_DOWN = 3;

    private static readonly Vector3Int[] NEIGHBOURS8 =
    {
        new Vector3Int(0, 0, 1), new Vector3Int(1, 0, 1), new Vector3Int(1, 0, 0), new Vector3Int(1, 0, -1),
        new Vector3Int(0, 0, -1), new Vector3Int(-1, 0, -1), new Vector3Int(-1, 0, 0), new Vector3Int(-1, 0, 1)
    };

    /// <summary>
    /// True for a component or blueprint that no longer exists: null, its game object destroyed,
    /// or a finished component whose status controller is destroyed.
    /// </summary>
    public static bool IsBCDestroyed(BuildComponentBase buildComponentBase)
    {
        if ((Object)buildComponentBase == null)
        {
            return true;
        }
        BuildComponent buildComponent = buildComponentBase as BuildComponent;
        if (buildComponent != null && buildComponent.BuildComponentStatusController != null)
        {
            return StatusController.IsSCDestroyed(buildComponent.BuildComponentStatusController);
        }
        return false;
    }

    /// <summary>
    /// Key of a power cable place: the block and the side of it the cable lies on.
    /// </summary>
    public static string GetPCKey(TerrainBlock terrainBlock, BuildingManager.DIRECTION_TYPE directionType)
    {
        Vector3Int index = terrainBlock.TerrainBlockIndex;
        return index.x + "_" + index.y + "_" + index.z + "_" + (int)directionType;
    }

    /// <summary>
    /// Turns the eight neighbours, given in world order front, front-right, right, back-right,
    /// back, back-left, left, front-left, into the frame of a component with this rotation: each
    /// 90 degrees moves them two places (at 90 degrees the component's front is the world right).
    /// </summary>
    public static void RotateByRotationType<T>(BuildComponentBase.ROATATION_TYPE rotationType, ref T f, ref T fr, ref T r, ref T br, ref T b, ref T bl, ref T l, ref T fl)
    {
        int shift = ((int)rotationType / 90) * 2;
        if (shift == 0)
        {
            return;
        }
        T[] world = { f, fr, r, br, b, bl, l, fl };
        f = world[(0 + shift) % 8];
        fr = world[(1 + shift) % 8];
        r = world[(2 + shift) % 8];
        br = world[(3 + shift) % 8];
        b = world[(4 + shift) % 8];
        bl = world[(5 + shift) % 8];
        l = world[(6 + shift) % 8];
        fl = world[(7 + shift) % 8];
    }

    /// <summary>
    /// Fills the shape info of a construction part from the component: its block and rotation,
    /// whether it may be built there and whether it is a blueprint.
    /// </summary>
    public static void SetUpBuildModeInfoConstructionSingle(ref BuildConstructionInfoSingle info, BuildComponentBase buildComponentBase, bool isBuildingValid, bool isPre)
    {
        info.IsNull = false;
        info.TerrainBlock = buildComponentBase.TerrainBlock;
        info.RotationType = buildComponentBase.RotationType;
        info.IsBuildingValid = isBuildingValid;
        info.IsPre = isPre;
    }

    /// <summary>
    /// Where a worker stands to build the floor or roof block: a walkable block under it or beside
    /// it, up to MAX_CONSTRUCTION_REACH_DOWN levels lower, reachable from the start; the nearest
    /// one wins. endRotation points from there to the part.
    /// </summary>
    public static TerrainBlock TryGetTerrainBlockBuildConstructionFloor(TerrainBlock terrainBlockStart, TerrainBlock terrainBlockConstruction, uint tpnl, ref Vector3 endRotation, HashSet<TerrainNavLevel> invalidTerrainNavLevels)
    {
        if (terrainBlockStart == null || terrainBlockConstruction == null)
        {
            return null;
        }
        TerrainBlock best = null;
        int bestDistance = int.MaxValue;
        Vector3Int origin = terrainBlockConstruction.TerrainBlockIndex;
        for (int down = 1; down <= MAX_CONSTRUCTION_REACH_DOWN + 1; down++)
        {
            for (int i = -1; i < NEIGHBOURS8.Length; i++)
            {
                Vector3Int offset = i < 0 ? Vector3Int.zero : NEIGHBOURS8[i];
                TerrainBlock ground = TF.GetTerrainBlockAtIndex(new Vector3Int(origin.x + offset.x, origin.y - down, origin.z + offset.z));
                if (ground == null || !ground.IsWalkable)
                {
                    continue;
                }
                if (invalidTerrainNavLevels != null && ground.TerrainNavLevel != null)
                {
                    TerrainNavLevel highest = TerrainNavigationManager.GetHighestTerrainNavLevel(ground.TerrainNavLevel);
                    if (highest != null && invalidTerrainNavLevels.Contains(highest))
                    {
                        continue;
                    }
                }
                Vector3Int d = ground.TerrainBlockIndex - terrainBlockStart.TerrainBlockIndex;
                int distance = d.x * d.x + d.y * d.y + d.z * d.z;
                if (distance >= bestDistance)
                {
                    continue;
                }
                if (!TerrainPathManager.IsTerrainPathValidOnly(terrainBlockStart, ground, tpnl))
                {
                    continue;
                }
                best = ground;
                bestDistance = distance;
            }
        }
        if (best != null)
        {
            Vector3 direction = new Vector3(origin.x - best.TerrainBlockIndex.x, 0f, origin.z - best.TerrainBlockIndex.z);
            endRotation = direction == Vector3.zero ? Vector3.forward : direction.normalized;
        }
        return best;
    }

    #region Walls

    /// <summary>
    /// A wall (or door frame) shows each side face unless a wall or window frame stands against
    /// it. The neighbours are given in the wall's own frame.
    /// </summary>
    public static void CheckWallVisibility(ref BuildWallInfoSingle b, BuildComponentBase wallF, BuildComponentBase wallR, BuildComponentBase wallB, BuildComponentBase wallL,
        BuildComponentBase windowFrameF, BuildComponentBase windowFrameR, BuildComponentBase windowFrameB, BuildComponentBase windowFrameL)
    {
        b.IsVisibleF = !IsWallSideCovered(wallF, windowFrameF);
        b.IsVisibleR = !IsWallSideCovered(wallR, windowFrameR);
        b.IsVisibleB = !IsWallSideCovered(wallB, windowFrameB);
        b.IsVisibleL = !IsWallSideCovered(wallL, windowFrameL);
    }

    /// <summary>
    /// A window frame always shows its front and back (the glass); its sides hide against a wall
    /// or window frame.
    /// </summary>
    public static void CheckWindowVisibility(ref BuildWallInfoSingle b, BuildComponentBase wallR, BuildComponentBase wallL, BuildComponentBase windowFrameR, BuildComponentBase windowFrameL)
    {
        b.IsVisibleF = true;
        b.IsVisibleB = true;
        b.IsVisibleR = !IsWallSideCovered(wallR, windowFrameR);
        b.IsVisibleL = !IsWallSideCovered(wallL, windowFrameL);
    }

    /// <summary>
    /// A door frame's sides hide as a wall's do.
    /// </summary>
    public static void CheckDoorFrameVisibility(ref BuildWallInfoSingle b, BuildComponentBase wallF, BuildComponentBase wallR, BuildComponentBase wallB, BuildComponentBase wallL,
        BuildComponentBase windowFrameF, BuildComponentBase windowFrameR, BuildComponentBase windowFrameB, BuildComponentBase windowFrameL)
    {
        CheckWallVisibility(ref b, wallF, wallR, wallB, wallL, windowFrameF, windowFrameR, windowFrameB, windowFrameL);
    }

    private static bool IsWallSideCovered(BuildComponentBase wall, BuildComponentBase windowFrame)
    {
        return !IsBCDestroyed(wall) || !IsBCDestroyed(windowFrame);
    }

    #endregion Walls

    #region Roofs

    private static readonly Vector3Int[] NEIGHBOURS4 =
    {
        new Vector3Int(0, 0, 1), new Vector3Int(1, 0, 0), new Vector3Int(0, 0, -1), new Vector3Int(-1, 0, 0)
    };

    /// <summary>
    /// A roof tile or chimney on the block (they join each other), or null.
    /// </summary>
    private static BuildComponentConstructionFloor GetRoofPart(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null || MainManager.TerrainBlockInfoDataBase == null)
        {
            return null;
        }
        BuildComponentConstructionFloor part = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentRoof>(terrainBlock);
        if (part == null)
        {
            part = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentChimney>(terrainBlock);
        }
        return IsBCDestroyed(part) ? null : part;
    }

    private static bool HasRoofPart(TerrainBlock terrainBlock, Vector3Int offset)
    {
        return GetRoofPart(TF.GetTerrainBlockAtIndex(terrainBlock.TerrainBlockIndex + offset)) != null;
    }

    /// <summary>
    /// The base tile shape of a roof tile from the roof tiles beside it on its level: roof all
    /// around is FULL (CORNER_INNER when a diagonal is open), three sides SIDE, two sides in a
    /// corner CORNER_OUTER, two opposite sides SIDE, fewer NULL. The height stays as set.
    /// </summary>
    public static void RecaluclateBuildRoofInfoSingle(ref BuildConstructionInfoSingle info)
    {
        RoofConnectorInfo connectorInfo = info.RoofConnectorInfo;
        if (info.TerrainBlock == null)
        {
            connectorInfo.BASETILETYPE = RoofTileBaseInfo.BASETILETYPE.NULL;
            info.RoofConnectorInfo = connectorInfo;
            return;
        }
        bool[] sides = new bool[4];
        int count = 0;
        for (int i = 0; i < 4; i++)
        {
            sides[i] = HasRoofPart(info.TerrainBlock, NEIGHBOURS4[i]);
            if (sides[i])
            {
                count++;
            }
        }
        if (count == 4)
        {
            bool isDiagonalOpen = false;
            for (int i = 1; i < NEIGHBOURS8.Length; i += 2)
            {
                if (!HasRoofPart(info.TerrainBlock, NEIGHBOURS8[i]))
                {
                    isDiagonalOpen = true;
                    break;
                }
            }
            connectorInfo.BASETILETYPE = isDiagonalOpen ? RoofTileBaseInfo.BASETILETYPE.CORNER_INNER : RoofTileBaseInfo.BASETILETYPE.FULL;
        }
        else if (count == 3)
        {
            connectorInfo.BASETILETYPE = RoofTileBaseInfo.BASETILETYPE.SIDE;
        }
        else if (count == 2)
        {
            bool isOpposite = (sides[0] && sides[2]) || (sides[1] && sides[3]);
            connectorInfo.BASETILETYPE = isOpposite ? RoofTileBaseInfo.BASETILETYPE.SIDE : RoofTileBaseInfo.BASETILETYPE.CORNER_OUTER;
        }
        else
        {
            connectorInfo.BASETILETYPE = RoofTileBaseInfo.BASETILETYPE.NULL;
        }
        info.RoofConnectorInfo = connectorInfo;
    }

    /// <summary>
    /// The roof tiles and chimneys around the block (all eight, on its level) take their new shape.
    /// </summary>
    public static void RecalculateNeighbourRoofsMeshes(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null)
        {
            return;
        }
        foreach (Vector3Int offset in NEIGHBOURS8)
        {
            BuildComponentConstructionFloor part = GetRoofPart(TF.GetTerrainBlockAtIndex(terrainBlock.TerrainBlockIndex + offset));
            BuildComponentChimney chimney = part as BuildComponentChimney;
            if (chimney != null)
            {
                chimney.RecalculateMesh();
                continue;
            }
            BuildComponentRoof roof = part as BuildComponentRoof;
            if (roof != null)
            {
                roof.RecalculateMesh();
            }
        }
    }

    #endregion Roofs

    #region PowerCables

    private static readonly Vector3Int UP = new Vector3Int(0, 1, 0);

    /// <summary>
    /// A cable (finished, or with isPre also a blueprint) lying on the block's top.
    /// </summary>
    private static bool TryGetPowerCable(TerrainBlock terrainBlock, bool isPre, out int ownerID)
    {
        ownerID = -1;
        if (terrainBlock == null)
        {
            return false;
        }
        BuildPowerManager.TerrainBlockPowerCableData data = BuildPowerManager.GetTerrainBlockPowerCableDataOfEntry(terrainBlock, BuildingManager.DIRECTION_TYPE.TOP);
        if (data != null)
        {
            ownerID = data.BuildComponentPowerCable.NTIdentity.OwnerID;
            return true;
        }
        if (isPre && MainManager.BuildingManager != null && MainManager.BuildingManager.BuildPreManager != null)
        {
            BuildComponentPrePowerCable pre = MainManager.BuildingManager.BuildPreManager.GetBuildComponentPrePowerCableAtTerrainBlock(terrainBlock, BuildingManager.DIRECTION_TYPE.TOP);
            if (pre != null)
            {
                ownerID = pre.NTIdentity.OwnerID;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The connector towards one side: a cable beside on the same level runs straight, one a
    /// level lower or higher bends down or up. CLOSED when the two cables join one power system
    /// (same owner), OPEN when they only touch.
    /// </summary>
    private static BuildComponentPowerCable.PC_CONNECTOR_TYPE GetPowerCableConnector(BuildPowerCableInfoSingle info, Vector3Int direction, bool isPre)
    {
        Vector3Int origin = info.TerrainBlock.TerrainBlockIndex;
        int ownerID;
        if (TryGetPowerCable(TF.GetTerrainBlockAtIndex(origin + direction), isPre, out ownerID))
        {
            return ownerID == info.OwnerID ? BuildComponentPowerCable.PC_CONNECTOR_TYPE.STRAIGHT_CLOSED : BuildComponentPowerCable.PC_CONNECTOR_TYPE.STRAIGHT_OPEN;
        }
        if (TryGetPowerCable(TF.GetTerrainBlockAtIndex(origin + direction - UP), isPre, out ownerID))
        {
            return ownerID == info.OwnerID ? BuildComponentPowerCable.PC_CONNECTOR_TYPE.CORNERDOWN_CLOSED : BuildComponentPowerCable.PC_CONNECTOR_TYPE.CORNERDOWN_OPEN;
        }
        if (TryGetPowerCable(TF.GetTerrainBlockAtIndex(origin + direction + UP), isPre, out ownerID))
        {
            return ownerID == info.OwnerID ? BuildComponentPowerCable.PC_CONNECTOR_TYPE.CORNERUP_CLOSED : BuildComponentPowerCable.PC_CONNECTOR_TYPE.CORNERUP_OPEN;
        }
        return BuildComponentPowerCable.PC_CONNECTOR_TYPE.NULL;
    }

    /// <summary>
    /// Works out the cable's shape from the cables around it (isPre: a blueprint, which also joins
    /// other blueprints). A lying cable gets a connector per side and a centre piece by how many
    /// sides join (single, straight, corner, three-way, all) turned to match; a cable up a wall
    /// joins the cables above and below it.
    /// </summary>
    public static void RecaluclateBuildPowerCableInfoSingle(ref BuildPowerCableInfoSingle info, bool isPre)
    {
        PowerCableConnectorInfo c = new PowerCableConnectorInfo();
        if (info.TerrainBlock == null)
        {
            info.PowerCableConnectorInfo = c;
            return;
        }

        if (info.Type == BuildComponentPowerCable.TYPE.WALLUP)
        {
            int ownerID;
            bool isUp = TryGetPowerCable(TF.GetTerrainBlockAtIndex(info.TerrainBlock.TerrainBlockIndex + UP), isPre, out ownerID);
            bool isUpJoined = isUp && ownerID == info.OwnerID;
            bool isDown = TryGetPowerCable(TF.TerrainBlockBottomBlock(info.TerrainBlock), isPre, out ownerID);
            bool isDownJoined = isDown && ownerID == info.OwnerID;
            c.ConnectorTypeU = !isUp ? BuildComponentPowerCable.PC_CONNECTOR_TYPE.NULL : (isUpJoined ? BuildComponentPowerCable.PC_CONNECTOR_TYPE.WALLUP_UP_CLOSED : BuildComponentPowerCable.PC_CONNECTOR_TYPE.WALLUP_UP_OPEN);
            c.ConnectorTypeD = !isDown ? BuildComponentPowerCable.PC_CONNECTOR_TYPE.NULL : (isDownJoined ? BuildComponentPowerCable.PC_CONNECTOR_TYPE.WALLUP_DOWN_CLOSED : BuildComponentPowerCable.PC_CONNECTOR_TYPE.WALLUP_DOWN_OPEN);
            c.MidType = isUp && isDown ? BuildComponentPowerCable.PC_MID_TYPE.WALL_UPDOWN : (isDown ? BuildComponentPowerCable.PC_MID_TYPE.WALL_DOWN : BuildComponentPowerCable.PC_MID_TYPE.WALL_UP);
            c.MidRotationType = DirectionToRotation(info.DirectionType);
            info.PowerCableConnectorInfo = c;
            return;
        }

        c.ConnectorTypeF = GetPowerCableConnector(info, NEIGHBOURS4[0], isPre);
        c.ConnectorTypeR = GetPowerCableConnector(info, NEIGHBOURS4[1], isPre);
        c.ConnectorTypeB = GetPowerCableConnector(info, NEIGHBOURS4[2], isPre);
        c.ConnectorTypeL = GetPowerCableConnector(info, NEIGHBOURS4[3], isPre);

        bool f = c.ConnectorTypeF != BuildComponentPowerCable.PC_CONNECTOR_TYPE.NULL;
        bool r = c.ConnectorTypeR != BuildComponentPowerCable.PC_CONNECTOR_TYPE.NULL;
        bool b = c.ConnectorTypeB != BuildComponentPowerCable.PC_CONNECTOR_TYPE.NULL;
        bool l = c.ConnectorTypeL != BuildComponentPowerCable.PC_CONNECTOR_TYPE.NULL;
        int count = (f ? 1 : 0) + (r ? 1 : 0) + (b ? 1 : 0) + (l ? 1 : 0);

        c.MidRotationType = BuildComponentBase.ROATATION_TYPE.DEG_0;
        if (count == 4)
        {
            c.MidType = BuildComponentPowerCable.PC_MID_TYPE.ALL;
        }
        else if (count == 3)
        {
            c.MidType = BuildComponentPowerCable.PC_MID_TYPE.TRI;
            // Turned so that the open side is at the back.
            c.MidRotationType = !b ? BuildComponentBase.ROATATION_TYPE.DEG_0 : (!l ? BuildComponentBase.ROATATION_TYPE.DEG_90 : (!f ? BuildComponentBase.ROATATION_TYPE.DEG_180 : BuildComponentBase.ROATATION_TYPE.DEG_270));
        }
        else if (count == 2 && ((f && b) || (r && l)))
        {
            c.MidType = BuildComponentPowerCable.PC_MID_TYPE.STRAIGHT;
            c.MidRotationType = f ? BuildComponentBase.ROATATION_TYPE.DEG_0 : BuildComponentBase.ROATATION_TYPE.DEG_90;
        }
        else if (count == 2)
        {
            c.MidType = BuildComponentPowerCable.PC_MID_TYPE.CORNER;
            // Turned so that the corner joins front and right at 0 degrees.
            c.MidRotationType = (f && r) ? BuildComponentBase.ROATATION_TYPE.DEG_0 : ((r && b) ? BuildComponentBase.ROATATION_TYPE.DEG_90 : ((b && l) ? BuildComponentBase.ROATATION_TYPE.DEG_180 : BuildComponentBase.ROATATION_TYPE.DEG_270));
        }
        else
        {
            c.MidType = BuildComponentPowerCable.PC_MID_TYPE.SINGLE;
            c.MidRotationType = f ? BuildComponentBase.ROATATION_TYPE.DEG_0 : (r ? BuildComponentBase.ROATATION_TYPE.DEG_90 : (b ? BuildComponentBase.ROATATION_TYPE.DEG_180 : (l ? BuildComponentBase.ROATATION_TYPE.DEG_270 : BuildComponentBase.ROATATION_TYPE.DEG_0)));
        }
        info.PowerCableConnectorInfo = c;
    }

    private static BuildComponentBase.ROATATION_TYPE DirectionToRotation(BuildingManager.DIRECTION_TYPE directionType)
    {
        switch (directionType)
        {
            case BuildingManager.DIRECTION_TYPE.RIGHT:
                return BuildComponentBase.ROATATION_TYPE.DEG_90;
            case BuildingManager.DIRECTION_TYPE.BACK:
                return BuildComponentBase.ROATATION_TYPE.DEG_180;
            case BuildingManager.DIRECTION_TYPE.LEFT:
                return BuildComponentBase.ROATATION_TYPE.DEG_270;
            default:
                return BuildComponentBase.ROATATION_TYPE.DEG_0;
        }
    }

    /// <summary>
    /// The cables and cable blueprints around the cable (beside it, a level up or down, and above
    /// and below it) take their new shape; the finished ones also get their chunk mesh and
    /// collider rebuilt.
    /// </summary>
    public static void RecalculateNeighbourPowerCableMeshes(BuildPowerCableInfoSingle info)
    {
        if (info.TerrainBlock == null)
        {
            return;
        }
        Vector3Int origin = info.TerrainBlock.TerrainBlockIndex;
        List<Vector3Int> offsets = new List<Vector3Int>();
        foreach (Vector3Int direction in NEIGHBOURS4)
        {
            offsets.Add(direction);
            offsets.Add(direction - UP);
            offsets.Add(direction + UP);
        }
        offsets.Add(UP);
        offsets.Add(new Vector3Int(0, -1, 0));

        foreach (Vector3Int offset in offsets)
        {
            TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(origin + offset);
            if (terrainBlock == null)
            {
                continue;
            }
            BuildPowerManager.TerrainBlockPowerCableData data = BuildPowerManager.GetTerrainBlockPowerCableDataOfEntry(terrainBlock, BuildingManager.DIRECTION_TYPE.TOP);
            if (data != null)
            {
                BuildComponentPowerCable cable = data.BuildComponentPowerCable;
                RecaluclateBuildPowerCableInfoSingle(ref cable.BuildPowerCableInfoSingle, false);
                TerrainMeshChunkRecreator.TryAddMeshChunkToRecreate(cable);
                RecreateMeshCollider(cable.BuildPowerCableInfoSingle, cable.MeshCollider, cable.MeshFilterHighLight);
            }
            if (MainManager.BuildingManager != null && MainManager.BuildingManager.BuildPreManager != null)
            {
                BuildComponentPrePowerCable pre = MainManager.BuildingManager.BuildPreManager.GetBuildComponentPrePowerCableAtTerrainBlock(terrainBlock, BuildingManager.DIRECTION_TYPE.TOP);
                if (pre != null)
                {
                    RecaluclateBuildPowerCableInfoSingle(ref pre.BuildPowerCableInfoSingle, true);
                    TerrainMeshChunkRecreator.TryAddMeshChunkToRecreate(pre);
                }
            }
        }
    }

    /// <summary>
    /// Builds the cable's mesh from the power cable mesh planes (the centre piece and one piece
    /// per joined side, turned into place) into the collider's mesh and the highlight mesh.
    /// </summary>
    public static void RecreateMeshCollider(BuildPowerCableInfoSingle info, MeshCollider meshCollider, MeshFilter meshFilterHighLight)
    {
        MeshPlanesInfoPowerCable planes = MainManager.BuildingManager == null || MainManager.BuildingManager.BuildPowerManager == null ? null : MainManager.BuildingManager.BuildPowerManager.MeshPlanesInfoPowerCable;
        if (planes == null)
        {
            return;
        }
        PowerCableConnectorInfo c = info.PowerCableConnectorInfo;
        List<Vector3> vertices = new List<Vector3>();
        List<Vector3> normals = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        List<int> indices = new List<int>();

        AddMeshPlane(BuildComponentPowerCable.GetRightMeshPlaneFromMidType(planes, c.MidType), Quaternion.Euler(0f, (float)(int)c.MidRotationType, 0f), vertices, normals, uvs, indices);
        AddConnectorPlane(planes, c.ConnectorTypeF, 0f, vertices, normals, uvs, indices);
        AddConnectorPlane(planes, c.ConnectorTypeR, 90f, vertices, normals, uvs, indices);
        AddConnectorPlane(planes, c.ConnectorTypeB, 180f, vertices, normals, uvs, indices);
        AddConnectorPlane(planes, c.ConnectorTypeL, 270f, vertices, normals, uvs, indices);
        float wallRotation = (float)(int)DirectionToRotation(info.DirectionType);
        AddConnectorPlane(planes, c.ConnectorTypeU, wallRotation, vertices, normals, uvs, indices);
        AddConnectorPlane(planes, c.ConnectorTypeD, wallRotation, vertices, normals, uvs, indices);

        if (meshCollider != null)
        {
            Mesh mesh = meshCollider.sharedMesh;
            if (mesh == null)
            {
                mesh = new Mesh();
            }
            FillMesh(mesh, vertices, normals, uvs, indices);
            // Assigned again so the collider takes the rewritten mesh.
            meshCollider.sharedMesh = mesh;
        }
        if (meshFilterHighLight != null)
        {
            Mesh mesh = meshFilterHighLight.sharedMesh;
            if (mesh == null)
            {
                mesh = new Mesh();
                meshFilterHighLight.sharedMesh = mesh;
            }
            FillMesh(mesh, vertices, normals, uvs, indices);
        }
    }

    private static void AddConnectorPlane(MeshPlanesInfoPowerCable planes, BuildComponentPowerCable.PC_CONNECTOR_TYPE connectorType, float yRotation, List<Vector3> vertices, List<Vector3> normals, List<Vector2> uvs, List<int> indices)
    {
        if (connectorType == BuildComponentPowerCable.PC_CONNECTOR_TYPE.NULL)
        {
            return;
        }
        AddMeshPlane(BuildComponentPowerCable.GetRightMeshPlaneFromConnectorType(planes, connectorType), Quaternion.Euler(0f, yRotation, 0f), vertices, normals, uvs, indices);
    }

    private static void AddMeshPlane(MeshPlane plane, Quaternion rotation, List<Vector3> vertices, List<Vector3> normals, List<Vector2> uvs, List<int> indices)
    {
        if (plane == null || plane.Vertices == null)
        {
            return;
        }
        int start = vertices.Count;
        for (int i = 0; i < plane.Vertices.Count; i++)
        {
            vertices.Add(rotation * plane.Vertices[i]);
            normals.Add(plane.Normals != null && i < plane.Normals.Count ? rotation * plane.Normals[i] : Vector3.up);
            uvs.Add(plane.UVs != null && i < plane.UVs.Count ? plane.UVs[i] : Vector2.zero);
        }
        if (plane.Indices != null)
        {
            foreach (int index in plane.Indices)
            {
                indices.Add(start + index);
            }
        }
    }

    private static void FillMesh(Mesh mesh, List<Vector3> vertices, List<Vector3> normals, List<Vector2> uvs, List<int> indices)
    {
        mesh.Clear();
        mesh.SetVertices(vertices);
        mesh.SetNormals(normals);
        mesh.SetUVs(0, uvs);
        mesh.SetTriangles(indices, 0);
        mesh.RecalculateBounds();
    }

    #endregion PowerCables
}
