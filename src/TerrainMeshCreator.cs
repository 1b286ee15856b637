using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the meshes that are put together from parts at run time: copies authored meshes into
/// MeshPlanes, the combined tree mesh of a chunk, the fake trees at the world border, the tiles and
/// outlines of terrain zones, fence pieces and the previews shown while build components are
/// marked for destruction. All methods are static and work on the meshes they are given.
/// </summary>
public static class TerrainMeshCreator
{
    /// <summary>
    /// Preview boxes are this much larger than a block on every side, so they do not flicker with
    /// the block faces.
    /// </summary>
    public const float PREVIEW_INFLATE = 0.02f;

    /// <summary>
    /// Height of a roof, floor or power cable preview plate.
    /// </summary>
    public const float PREVIEW_PLATE_HEIGHT = 0.05f;

    private static readonly Vector3[] BOX_NORMALS = new Vector3[]
    {
        new Vector3(0, 1, 0), new Vector3(0, -1, 0),
        new Vector3(1, 0, 0), new Vector3(-1, 0, 0),
        new Vector3(0, 0, 1), new Vector3(0, 0, -1),
    };

    /// <summary>
    /// Corners of each face of the unit box, counter-clockwise seen from outside, matching
    /// BOX_NORMALS.
    /// </summary>
    private static readonly Vector3[][] BOX_CORNERS = new Vector3[][]
    {
        new Vector3[] { new Vector3(0, 1, 0), new Vector3(0, 1, 1), new Vector3(1, 1, 1), new Vector3(1, 1, 0) },
        new Vector3[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 1), new Vector3(0, 0, 1) },
        new Vector3[] { new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(1, 1, 1), new Vector3(1, 0, 1) },
        new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 1, 1), new Vector3(0, 1, 0) },
        new Vector3[] { new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(1, 1, 1), new Vector3(0, 1, 1) },
        new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0), new Vector3(1, 0, 0) },
    };

    private static readonly Vector2[] QUAD_UVS = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };

    /// <summary>
    /// Vertex lists of a mesh under construction.
    /// </summary>
    private class MeshData
    {
        public List<Vector3> Vertices = new List<Vector3>();
        public List<Vector3> Normals = new List<Vector3>();
        public List<Vector2> UVs = new List<Vector2>();
        public List<Vector2> UV2s = new List<Vector2>();
        public List<Vector2> UV3s = new List<Vector2>();
        public List<Color> Colors = new List<Color>();
        public List<int> Indices = new List<int>();

        /// <summary>
        /// Starts from what the mesh already holds, for builders that append to a mesh.
        /// </summary>
        public static MeshData FromMesh(Mesh mesh)
        {
            MeshData data = new MeshData();
            mesh.GetVertices(data.Vertices);
            mesh.GetNormals(data.Normals);
            mesh.GetUVs(0, data.UVs);
            mesh.GetTriangles(data.Indices, 0);
            // Meshes built here always carry normals and UVs for every vertex; fill up if a mesh
            // did not.
            while (data.Normals.Count < data.Vertices.Count)
            {
                data.Normals.Add(Vector3.up);
            }
            while (data.UVs.Count < data.Vertices.Count)
            {
                data.UVs.Add(Vector2.zero);
            }
            return data;
        }

        public void AddQuad(Vector3 c0, Vector3 c1, Vector3 c2, Vector3 c3, Vector3 normal)
        {
            int start = Vertices.Count;
            Vertices.Add(c0);
            Vertices.Add(c1);
            Vertices.Add(c2);
            Vertices.Add(c3);
            for (int i = 0; i < 4; i++)
            {
                Normals.Add(normal);
                UVs.Add(QUAD_UVS[i]);
            }
            Indices.Add(start);
            Indices.Add(start + 1);
            Indices.Add(start + 2);
            Indices.Add(start);
            Indices.Add(start + 2);
            Indices.Add(start + 3);
        }

        /// <summary>
        /// An axis-aligned box from min with the given size, all six faces.
        /// </summary>
        public void AddBox(Vector3 min, Vector3 size, Color color)
        {
            for (int f = 0; f < BOX_CORNERS.Length; f++)
            {
                Vector3[] c = BOX_CORNERS[f];
                AddQuad(min + Vector3.Scale(c[0], size), min + Vector3.Scale(c[1], size), min + Vector3.Scale(c[2], size), min + Vector3.Scale(c[3], size), BOX_NORMALS[f]);
                for (int i = 0; i < 4; i++)
                {
                    Colors.Add(color);
                }
            }
        }

        /// <summary>
        /// Appends a plane scaled, turned and moved (in this order).
        /// </summary>
        public void AddMeshPlane(MeshPlane meshPlane, Vector3 position, Quaternion rotation, Vector3 scale)
        {
            if (meshPlane == null)
            {
                return;
            }
            int start = Vertices.Count;
            for (int i = 0; i < meshPlane.Vertices.Count; i++)
            {
                Vertices.Add(position + rotation * Vector3.Scale(meshPlane.Vertices[i], scale));
                Normals.Add(i < meshPlane.Normals.Count ? rotation * meshPlane.Normals[i] : Vector3.up);
                UVs.Add(i < meshPlane.UVs.Count ? meshPlane.UVs[i] : Vector2.zero);
                UV2s.Add(i < meshPlane.UV2s.Count ? meshPlane.UV2s[i] : Vector2.zero);
            }
            for (int i = 0; i < meshPlane.Indices.Count; i++)
            {
                Indices.Add(start + meshPlane.Indices[i]);
            }
        }

        /// <summary>
        /// Appends a mesh scaled, turned and moved (in this order).
        /// </summary>
        public void AddMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale)
        {
            if (mesh == null)
            {
                return;
            }
            MeshPlane meshPlane = new MeshPlane();
            AddMeshToMeshPlane(mesh, meshPlane);
            AddMeshPlane(meshPlane, position, rotation, scale);
        }

        /// <summary>
        /// Replaces the content of the mesh with this data. Lists that stayed empty are not set.
        /// </summary>
        public void ApplyTo(Mesh mesh)
        {
            mesh.Clear();
            mesh.SetVertices(Vertices);
            mesh.SetNormals(Normals);
            mesh.SetUVs(0, UVs);
            if (UV2s.Count == Vertices.Count && UV2s.Count > 0)
            {
                mesh.SetUVs(1, UV2s);
            }
            if (UV3s.Count == Vertices.Count && UV3s.Count > 0)
            {
                mesh.SetUVs(2, UV3s);
            }
            if (Colors.Count == Vertices.Count && Colors.Count > 0)
            {
                mesh.SetColors(Colors);
            }
            mesh.SetTriangles(Indices, 0);
            mesh.RecalculateBounds();
        }
    }

    #region MeshPlanes
    /// <summary>
    /// Copies vertices, normals, both UV sets and the triangles of the mesh into the plane, which
    /// loses what it held. A mesh left unassigned leaves the plane empty.
    /// </summary>
    public static void AddMeshToMeshPlane(Mesh mesh, MeshPlane meshPlane)
    {
        if (meshPlane == null)
        {
            return;
        }
        meshPlane.Vertices.Clear();
        meshPlane.Normals.Clear();
        meshPlane.UVs.Clear();
        meshPlane.UV2s.Clear();
        meshPlane.Indices.Clear();
        if (mesh == null)
        {
            return;
        }
        mesh.GetVertices(meshPlane.Vertices);
        mesh.GetNormals(meshPlane.Normals);
        mesh.GetUVs(0, meshPlane.UVs);
        mesh.GetUVs(1, meshPlane.UV2s);
        for (int s = 0; s < mesh.subMeshCount; s++)
        {
            meshPlane.Indices.AddRange(mesh.GetTriangles(s));
        }
    }
    #endregion MeshPlanes

    #region Trees
    /// <summary>
    /// Fills meshUV2s with a copy of the tree mesh whose second UV set holds how much each vertex
    /// sways in the wind: x grows from 0 at the lowest vertex to 1 at the highest, y from 0 on the
    /// trunk axis to 1 at the widest point. The see-through tree copies use this mesh.
    /// </summary>
    public static void ReCreateTerrainTreeMeshUV2(Mesh mesh, Mesh meshUV2s)
    {
        if (meshUV2s == null)
        {
            return;
        }
        if (mesh == null)
        {
            meshUV2s.Clear();
            return;
        }

        MeshData data = new MeshData();
        data.AddMesh(mesh, Vector3.zero, Quaternion.identity, Vector3.one);

        float minY = float.MaxValue;
        float maxY = float.MinValue;
        float maxRadius = 0f;
        foreach (Vector3 v in data.Vertices)
        {
            minY = Mathf.Min(minY, v.y);
            maxY = Mathf.Max(maxY, v.y);
            maxRadius = Mathf.Max(maxRadius, Mathf.Sqrt(v.x * v.x + v.z * v.z));
        }

        data.UV2s.Clear();
        foreach (Vector3 v in data.Vertices)
        {
            float height01 = maxY > minY ? (v.y - minY) / (maxY - minY) : 0f;
            float radius01 = maxRadius > 0f ? Mathf.Sqrt(v.x * v.x + v.z * v.z) / maxRadius : 0f;
            data.UV2s.Add(new Vector2(height01, radius01));
        }
        data.ApplyTo(meshUV2s);
    }

    /// <summary>
    /// Rebuilds the combined mesh of one tree group of a chunk from the current mesh (grow stage)
    /// of each of its trees, placed, turned and scaled like the tree. The third UV set carries the
    /// group's cave layer, so the tree shader can cut groups above the layer that is shown.
    /// </summary>
    public static void ReCreateTerrainChunkTerrainTrees(ref TerrainChunkItemTerrainTrees terrainChunkItemTerrainTrees, Mesh mesh, int transparentIndex)
    {
        if (mesh == null)
        {
            mesh = new Mesh();
            terrainChunkItemTerrainTrees.TerrainMeshInfoTrees = mesh;
        }

        MeshData data = new MeshData();
        foreach (KeyValuePair<TerrainBlock, TerrainTree> kvp in terrainChunkItemTerrainTrees.TerrainTrees)
        {
            TerrainTree terrainTree = kvp.Value;
            if (terrainTree == null || terrainTree.ItemTerrainTree == null)
            {
                continue;
            }
            List<PSITerrainTreeMeshes> treeMeshes = terrainTree.ItemTerrainTree.PSITerrainTree.PSITerrainTreeMeshes;
            if (terrainTree.CurrentMeshIndex < 0 || terrainTree.CurrentMeshIndex >= treeMeshes.Count || treeMeshes[terrainTree.CurrentMeshIndex] == null)
            {
                continue;
            }
            data.AddMesh(treeMeshes[terrainTree.CurrentMeshIndex].Mesh, terrainTree.transform.position, terrainTree.transform.rotation, terrainTree.transform.localScale);
        }

        for (int i = 0; i < data.Vertices.Count; i++)
        {
            data.UV3s.Add(new Vector2(transparentIndex, 0f));
        }
        data.ApplyTo(mesh);
    }

    /// <summary>
    /// Combines the border piece's meshes, one per fake tree (FakeTree.Index picks the mesh), into
    /// the piece's own mesh.
    /// </summary>
    public static void CreateTerrainTreeBorderMesh(TerrainTreeBorderMesh terrainTreeBorderMesh)
    {
        MeshData data = new MeshData();
        foreach (TerrainTreeBorderMesh.FakeTree fakeTree in terrainTreeBorderMesh.FakeTrees)
        {
            if (terrainTreeBorderMesh.Meshes == null || fakeTree.Index < 0 || fakeTree.Index >= terrainTreeBorderMesh.Meshes.Count)
            {
                continue;
            }
            data.AddMesh(terrainTreeBorderMesh.Meshes[fakeTree.Index], fakeTree.Position, fakeTree.Rotation, fakeTree.Scale);
        }

        if (terrainTreeBorderMesh.MeshFilter == null)
        {
            return;
        }
        Mesh mesh = new Mesh();
        data.ApplyTo(mesh);
        terrainTreeBorderMesh.MeshFilter.mesh = mesh;
    }
    #endregion Trees

    #region TerrainZones
    /// <summary>
    /// One tile (TerrainZone's unit quad) on top of each block, TERRAINZONE_HEIGHT above the
    /// ground. The mesh is replaced; a missing mesh is created.
    /// </summary>
    public static void CreateMeshForZoneFromTerrainBlocks(List<TerrainBlock> terrainBlocks, ref Mesh mesh)
    {
        if (mesh == null)
        {
            mesh = new Mesh();
        }

        MeshData data = new MeshData();
        foreach (TerrainBlock terrainBlock in terrainBlocks)
        {
            Vector3 origin = (Vector3)terrainBlock.TerrainBlockIndex * TerrainManager.BLOCK_SIZE + new Vector3(0f, TerrainManager.BLOCK_SIZE + TerrainZone.TERRAINZONE_HEIGHT, 0f);
            int start = data.Vertices.Count;
            for (int i = 0; i < TerrainZone.VERTICES.Length; i++)
            {
                data.Vertices.Add(origin + TerrainZone.VERTICES[i] * TerrainManager.BLOCK_SIZE);
                data.Normals.Add(TerrainZone.NORMALS[i]);
                data.UVs.Add(TerrainZone.UVS[i]);
            }
            for (int i = 0; i < TerrainZone.INDICES.Length; i++)
            {
                data.Indices.Add(start + TerrainZone.INDICES[i]);
            }
        }
        data.ApplyTo(mesh);
    }

    /// <summary>
    /// World position of an outline corner: the grid corner on top of its block row.
    /// </summary>
    private static Vector3 GetCornerPosition(TerrainZoneBorderCorner corner, float yOffset)
    {
        return new Vector3(corner.PositionIndex.x, corner.PositionIndex.y + 1, corner.PositionIndex.z) * TerrainManager.BLOCK_SIZE + new Vector3(0f, yOffset, 0f);
    }

    /// <summary>
    /// Appends a flat strip of borderWidth along the closed outline, on the inner side. Each
    /// corner's inner point is the corner moved along its inward diagonal (one unit in x and in z)
    /// times the width, which mitres the strip at every corner.
    /// </summary>
    public static void CreateTerrainZoneBorder(List<TerrainZoneBorderCorner> corners, ref Mesh mesh, float borderWidth)
    {
        if (mesh == null)
        {
            mesh = new Mesh();
        }
        if (corners == null || corners.Count < 2)
        {
            return;
        }

        MeshData data = MeshData.FromMesh(mesh);
        // Just above the zone tiles, so the outline is drawn over them.
        float y = TerrainZone.TERRAINZONE_HEIGHT * 2f;
        for (int i = 0; i < corners.Count; i++)
        {
            TerrainZoneBorderCorner a = corners[i];
            TerrainZoneBorderCorner b = corners[(i + 1) % corners.Count];
            Vector3 outerA = GetCornerPosition(a, y);
            Vector3 outerB = GetCornerPosition(b, y);
            Vector3 innerA = outerA + a.Normal * borderWidth;
            Vector3 innerB = outerB + b.Normal * borderWidth;
            AddUpFacingQuad(data, outerA, outerB, innerB, innerA);
        }
        data.ApplyTo(mesh);
    }

    /// <summary>
    /// Appends an upright band of borderSelectedHeight along the closed outline, pulled into the
    /// zone by normalInDist along each corner's inward diagonal; shown while the zone is selected.
    /// Both sides are built, so it is seen from inside and outside.
    /// </summary>
    public static void CreateTerrainZoneBorderSelected(List<TerrainZoneBorderCorner> corners, ref Mesh mesh, float borderSelectedHeight, float normalInDist)
    {
        if (mesh == null)
        {
            mesh = new Mesh();
        }
        if (corners == null || corners.Count < 2)
        {
            return;
        }

        MeshData data = MeshData.FromMesh(mesh);
        Vector3 up = new Vector3(0f, borderSelectedHeight, 0f);
        for (int i = 0; i < corners.Count; i++)
        {
            TerrainZoneBorderCorner a = corners[i];
            TerrainZoneBorderCorner b = corners[(i + 1) % corners.Count];
            Vector3 bottomA = GetCornerPosition(a, TerrainZone.TERRAINZONE_HEIGHT) + a.Normal * normalInDist;
            Vector3 bottomB = GetCornerPosition(b, TerrainZone.TERRAINZONE_HEIGHT) + b.Normal * normalInDist;
            Vector3 edge = bottomB - bottomA;
            Vector3 side = Vector3.Cross(Vector3.up, edge).normalized;

            data.AddQuad(bottomA, bottomA + up, bottomB + up, bottomB, side);
            data.AddQuad(bottomB, bottomB + up, bottomA + up, bottomA, -side);
        }
        data.ApplyTo(mesh);
    }

    /// <summary>
    /// A flat quad facing up whatever order the corners come in.
    /// </summary>
    private static void AddUpFacingQuad(MeshData data, Vector3 c0, Vector3 c1, Vector3 c2, Vector3 c3)
    {
        // Front faces wind so that the cross product of their first two edges points out of them.
        if (Vector3.Cross(c1 - c0, c2 - c0).y > 0f)
        {
            data.AddQuad(c0, c1, c2, c3, Vector3.up);
        }
        else
        {
            data.AddQuad(c0, c3, c2, c1, Vector3.up);
        }
    }
    #endregion TerrainZones

    #region BuildComponents
    /// <summary>
    /// Rebuilds a fence piece into its collider mesh: one plane per side (front, right, back, left,
    /// turned by 0, 90, 180 and 270 degrees) chosen by the side's connector type, then the top. The
    /// parts come from the item's MeshPlanesInfoFence.
    /// </summary>
    public static void CreateCreateBuildComponentFenceMeshSingle(BuildFenceInfoSingle buildFenceInfoSingle, Mesh mesh, ItemBuildComponentFence itemBuildComponentFence)
    {
        if (mesh == null || itemBuildComponentFence == null || itemBuildComponentFence.MeshPlanesInfoFence == null)
        {
            return;
        }

        MeshPlanesInfoFence info = itemBuildComponentFence.MeshPlanesInfoFence;
        FenceConnectorInfo connectors = buildFenceInfoSingle.FenceConnectorInfo;
        MeshData data = new MeshData();

        AddFenceSide(data, info, connectors.ConnectorF, 0f);
        AddFenceSide(data, info, connectors.ConnectorR, 90f);
        AddFenceSide(data, info, connectors.ConnectorB, 180f);
        AddFenceSide(data, info, connectors.ConnectorL, 270f);
        data.AddMeshPlane(info.MeshPlaneBaseTop, Vector3.zero, Quaternion.identity, Vector3.one);

        data.ApplyTo(mesh);
    }

    /// <summary>
    /// One side of the piece: a plank (open or closed) towards a neighbour, the plain base piece
    /// where there is none.
    /// </summary>
    private static void AddFenceSide(MeshData data, MeshPlanesInfoFence info, BuildComponentFence.F_CONNECTOR_TYPE connectorType, float yRotation)
    {
        data.AddMeshPlane(BuildComponentFence.GetRightMeshPlane(info, connectorType), Vector3.zero, Quaternion.Euler(0f, yRotation, 0f), Vector3.one);
    }

    /// <summary>
    /// Puts the two meshes into the filters, creating a filter's mesh when it has none. A missing
    /// filter is skipped.
    /// </summary>
    private static void ApplyPreview(MeshData valid, MeshData invalid, MeshFilter meshFilterValid, MeshFilter meshFilterInvalid)
    {
        ApplyPreview(valid, meshFilterValid);
        ApplyPreview(invalid, meshFilterInvalid);
    }

    private static void ApplyPreview(MeshData data, MeshFilter meshFilter)
    {
        if (meshFilter == null)
        {
            return;
        }
        Mesh mesh = meshFilter.sharedMesh;
        if (mesh == null)
        {
            mesh = new Mesh();
            meshFilter.sharedMesh = mesh;
        }
        data.ApplyTo(mesh);
    }

    private static Vector3 GetBlockMin(TerrainBlock terrainBlock)
    {
        return (Vector3)terrainBlock.TerrainBlockIndex * TerrainManager.BLOCK_SIZE;
    }

    /// <summary>
    /// A box around the whole block, a little larger than it.
    /// </summary>
    private static void AddBlockBox(MeshData data, TerrainBlock terrainBlock, Color color)
    {
        Vector3 inflate = Vector3.one * PREVIEW_INFLATE;
        data.AddBox(GetBlockMin(terrainBlock) - inflate, Vector3.one * TerrainManager.BLOCK_SIZE + inflate * 2f, color);
    }

    /// <summary>
    /// A thin plate over the whole block at the given height inside it (0 bottom, 1 top).
    /// </summary>
    private static void AddBlockPlate(MeshData data, TerrainBlock terrainBlock, float height01, Color color)
    {
        Vector3 inflate = new Vector3(PREVIEW_INFLATE, 0f, PREVIEW_INFLATE);
        Vector3 min = GetBlockMin(terrainBlock) + new Vector3(0f, height01 * TerrainManager.BLOCK_SIZE, 0f) - inflate;
        data.AddBox(min, new Vector3(TerrainManager.BLOCK_SIZE, PREVIEW_PLATE_HEIGHT, TerrainManager.BLOCK_SIZE) + inflate * 2f, color);
    }

    /// <summary>
    /// The blocks of components without their own preview: a box per block in the block's colour,
    /// into the valid or invalid mesh. Blocks whose colour was made fully transparent (hidden by
    /// the cave layer) are left out.
    /// </summary>
    public static void CreateDestroyBuildComponentsMesh(DestroyBuildComponentsInfoTotal info)
    {
        MeshData valid = new MeshData();
        MeshData invalid = new MeshData();
        foreach (KeyValuePair<TerrainBlock, TerrainBlockVisualize> kvp in info.TerrainBlocksVisualizeDict)
        {
            TerrainBlockVisualize visualize = kvp.Value;
            if (visualize.TerrainBlock == null || visualize.Color.a <= 0f)
            {
                continue;
            }
            AddBlockBox(visualize.IsValid ? valid : invalid, visualize.TerrainBlock, visualize.Color);
        }
        ApplyPreview(valid, invalid, info.MeshFilterDestroyBuildComponentsValid, info.MeshFilterDestroyBuildComponentsInvalid);
    }

    /// <summary>
    /// Roofs: a plate on top of each block. The roof-base filters are emptied, as the plate covers
    /// the base as well.
    /// </summary>
    public static void CreateDestroyBuildComponentsRoofMesh(DestroyBuildComponentsInfoTotal info)
    {
        MeshData valid = new MeshData();
        MeshData invalid = new MeshData();
        foreach (BuildConstructionInfoSingle roof in info.BuildConstructionInfosRoof)
        {
            if (roof.IsNull || roof.TerrainBlock == null)
            {
                continue;
            }
            AddBlockPlate(roof.IsBuildingValid ? valid : invalid, roof.TerrainBlock, 1f, Color.white);
        }
        ApplyPreview(valid, invalid, info.MeshFilterDestroyRoofRoofValid, info.MeshFilterDestroyRoofRoofInvalid);
        ApplyPreview(new MeshData(), new MeshData(), info.MeshFilterDestroyRoofBaseValid, info.MeshFilterDestroyRoofBaseInvalid);
    }

    /// <summary>
    /// Floors: a plate at the bottom of each block.
    /// </summary>
    public static void CreateDestroyBuildComponentsFloorMesh(DestroyBuildComponentsInfoTotal info)
    {
        MeshData valid = new MeshData();
        MeshData invalid = new MeshData();
        foreach (BuildConstructionInfoSingle floor in info.BuildConstructionInfosFloor)
        {
            if (floor.IsNull || floor.TerrainBlock == null)
            {
                continue;
            }
            AddBlockPlate(floor.IsBuildingValid ? valid : invalid, floor.TerrainBlock, 0f, Color.white);
        }
        ApplyPreview(valid, invalid, info.MeshFilterDestroyFloorValid, info.MeshFilterDestroyFloorInvalid);
    }

    private static void CreateDestroyWallTypeMesh(Dictionary<TerrainBlock, BuildWallInfoSingle> walls, MeshFilter meshFilterValid, MeshFilter meshFilterInvalid)
    {
        MeshData valid = new MeshData();
        MeshData invalid = new MeshData();
        foreach (KeyValuePair<TerrainBlock, BuildWallInfoSingle> kvp in walls)
        {
            BuildWallInfoSingle wall = kvp.Value;
            if (wall.IsNull || wall.TerrainBlock == null)
            {
                continue;
            }
            AddBlockBox(wall.IsBuildingValid ? valid : invalid, wall.TerrainBlock, Color.white);
        }
        ApplyPreview(valid, invalid, meshFilterValid, meshFilterInvalid);
    }

    public static void CreateDestroyBuildComponentsWallMesh(DestroyBuildComponentsInfoTotal info)
    {
        CreateDestroyWallTypeMesh(info.BuildWallInfosWall, info.MeshFilterDestroyWallValid, info.MeshFilterDestroyWallInvalid);
    }

    public static void CreateDestroyBuildComponentsWindowFrameMesh(DestroyBuildComponentsInfoTotal info)
    {
        CreateDestroyWallTypeMesh(info.BuildWallInfosWindowFrame, info.MeshFilterDestroyWindowFrameValid, info.MeshFilterDestroyWindowFrameInvalid);
    }

    public static void CreateDestroyBuildComponentsDoorFrameMesh(DestroyBuildComponentsInfoTotal info)
    {
        CreateDestroyWallTypeMesh(info.BuildWallInfosDoorFrame, info.MeshFilterDestroyDoorFrameValid, info.MeshFilterDestroyDoorFrameInvalid);
    }

    /// <summary>
    /// Doors and windows set into walls: a box per block.
    /// </summary>
    public static void CreateDestroyBuildConstructionInnerMesh(DestroyBuildComponentsInfoTotal info)
    {
        MeshData valid = new MeshData();
        MeshData invalid = new MeshData();
        foreach (BuildConstructionInnerInfoSingle inner in info.BuildConstructionInnnerInfos)
        {
            if (inner.TerrainBlock == null)
            {
                continue;
            }
            AddBlockBox(inner.IsBuildingValid ? valid : invalid, inner.TerrainBlock, Color.white);
        }
        ApplyPreview(valid, invalid, info.MeshFilterDestroyConstructionInnerValid, info.MeshFilterDestroyConstructionInnerInvalid);
    }

    /// <summary>
    /// Power cables: a flat plate of a third of a block around each cable's offset in its block.
    /// </summary>
    public static void CreateDestroyPowerCablesMesh(DestroyBuildComponentsInfoTotal info)
    {
        MeshData valid = new MeshData();
        MeshData invalid = new MeshData();
        float size = TerrainManager.BLOCK_SIZE / 3f;
        foreach (BuildPowerCableInfoSingle cable in info.BuildPowerCableInfosSingle)
        {
            if (cable.TerrainBlock == null)
            {
                continue;
            }
            Vector3 centre = GetBlockMin(cable.TerrainBlock) + cable.OffSet * TerrainManager.BLOCK_SIZE;
            Vector3 min = centre - new Vector3(size * 0.5f, PREVIEW_PLATE_HEIGHT * 0.5f, size * 0.5f);
            (cable.IsBuildingValid ? valid : invalid).AddBox(min, new Vector3(size, PREVIEW_PLATE_HEIGHT, size), Color.white);
        }
        ApplyPreview(valid, invalid, info.MeshFilterDestroyPowerCablesValid, info.MeshFilterDestroyPowerCablesInvalid);
    }
    #endregion BuildComponents
}
