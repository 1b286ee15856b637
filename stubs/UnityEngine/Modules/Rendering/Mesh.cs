// Stand-in for the Unity engine (UnityEngine): Mesh, a triangle mesh kept in memory.
// Keeps vertices, normals, colors, uv channels and per-submesh triangles; RecalculateBounds
// computes real bounds. Nothing is uploaded anywhere.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private const int UvChannelCount = 8;

        private readonly List<Vector3> verticesList = new List<Vector3>();
        private readonly List<Vector3> normalsList = new List<Vector3>();
        private readonly List<Color> colorsList = new List<Color>();
        private readonly List<Vector2>[] uvLists = new List<Vector2>[UvChannelCount];
        private readonly List<int[]> subMeshes = new List<int[]> { new int[0] };
        private Bounds meshBounds;

        public Mesh()
        {
            for (int i = 0; i < UvChannelCount; i++)
            {
                uvLists[i] = new List<Vector2>();
            }
        }

        /// <summary>The mesh filter that made this mesh as its own copy (see MeshFilter.mesh); null otherwise.</summary>
        internal MeshFilter OwnerFilter { get; set; }

        // ---- counts and bounds ----

        public int subMeshCount
        {
            get => subMeshes.Count;
            set
            {
                int count = value < 1 ? 1 : value;
                while (subMeshes.Count > count) subMeshes.RemoveAt(subMeshes.Count - 1);
                while (subMeshes.Count < count) subMeshes.Add(new int[0]);
            }
        }

        /// <summary>The width of the triangle indices; kept, nothing is uploaded.</summary>
        public Rendering.IndexFormat indexFormat { get; set; }

        public Bounds bounds
        {
            get => meshBounds;
            set => meshBounds = value;
        }

        // ---- list forms ----

        public void SetVertices(List<Vector3> inVertices) => SetList(verticesList, inVertices);
        public void GetVertices(List<Vector3> outVertices) => CopyOut(verticesList, outVertices);

        public void SetNormals(List<Vector3> inNormals) => SetList(normalsList, inNormals);
        public void GetNormals(List<Vector3> outNormals) => CopyOut(normalsList, outNormals);

        public void SetColors(List<Color> inColors) => SetList(colorsList, inColors);

        public void SetUVs(int channel, List<Vector2> inUVs)
        {
            if (IsChannel(channel)) SetList(uvLists[channel], inUVs);
        }

        public void GetUVs(int channel, List<Vector2> outUVs)
        {
            if (outUVs == null) return;
            if (IsChannel(channel)) CopyOut(uvLists[channel], outUVs);
            else outUVs.Clear();
        }

        public void SetTriangles(List<int> inTriangles, int submesh, bool calculateBounds = true)
        {
            SetTriangles(inTriangles == null ? null : inTriangles.ToArray(), submesh, calculateBounds);
        }

        public void SetTriangles(int[] inTriangles, int submesh, bool calculateBounds = true)
        {
            if (submesh < 0) return;
            if (submesh >= subMeshes.Count) subMeshCount = submesh + 1;
            subMeshes[submesh] = inTriangles == null ? new int[0] : (int[])inTriangles.Clone();
            if (calculateBounds) RecalculateBounds();
        }

        public void GetTriangles(List<int> outTriangles, int submesh)
        {
            if (outTriangles == null) return;
            outTriangles.Clear();
            if (submesh >= 0 && submesh < subMeshes.Count) outTriangles.AddRange(subMeshes[submesh]);
        }

        public int[] GetTriangles(int submesh)
        {
            if (submesh < 0 || submesh >= subMeshes.Count) return new int[0];
            return (int[])subMeshes[submesh].Clone();
        }

        // ---- whole-mesh operations ----

        /// <summary>Removes all vertex data and all triangles; the submesh count goes back to 1.</summary>
        public void Clear(bool keepVertexLayout = true)
        {
            verticesList.Clear();
            normalsList.Clear();
            colorsList.Clear();
            foreach (List<Vector2> channel in uvLists) channel.Clear();
            subMeshes.Clear();
            subMeshes.Add(new int[0]);
            meshBounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        /// <summary>Smallest axis-aligned box around all vertices (zero box at the origin when empty).</summary>
        public void RecalculateBounds()
        {
            if (verticesList.Count == 0)
            {
                meshBounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = verticesList[0];
            Vector3 max = verticesList[0];
            foreach (Vector3 v in verticesList)
            {
                min = new Vector3(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y), System.Math.Min(min.z, v.z));
                max = new Vector3(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y), System.Math.Max(max.z, v.z));
            }
            meshBounds = new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>Copies every kept array from another mesh (used when a renderer takes its own copy).</summary>
        internal void CopyFrom(Mesh source)
        {
            if (source == null || ReferenceEquals(source, this)) return;
            SetList(verticesList, source.verticesList);
            SetList(normalsList, source.normalsList);
            SetList(colorsList, source.colorsList);
            for (int i = 0; i < UvChannelCount; i++) SetList(uvLists[i], source.uvLists[i]);
            subMeshes.Clear();
            foreach (int[] sub in source.subMeshes) subMeshes.Add((int[])sub.Clone());
            meshBounds = source.meshBounds;
        }

        /// <summary>Read access for the physics stand-in: the live vertex list and submesh indices.</summary>
        internal List<Vector3> VertexList => verticesList;
        internal List<int[]> SubMeshList => subMeshes;

        // ---- helpers ----

        private static bool IsChannel(int channel) => channel >= 0 && channel < UvChannelCount;

        private static void SetList<T>(List<T> target, IEnumerable<T> source)
        {
            target.Clear();
            if (source != null) target.AddRange(source);
        }

        private static void CopyOut<T>(List<T> source, List<T> target)
        {
            if (target == null) return;
            target.Clear();
            target.AddRange(source);
        }
    }
}
