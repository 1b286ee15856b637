// Stand-in for the Unity engine (UnityEngine): MeshCollider, a collision shape made of a mesh's
// triangles. Ray queries test the real triangles (front faces only, as Unity does by default);
// overlap queries use the mesh's bounding box.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Ray tests here read the mesh's current vertex and triangle lists on every query, so later
    /// edits to the mesh count at once; Unity instead bakes the mesh when sharedMesh is assigned
    /// and ignores later edits until it is assigned again.
    /// </summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override Bounds LocalBox() => sharedMesh != null ? sharedMesh.bounds : base.LocalBox();

        internal override bool RaycastShape(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Mesh mesh = sharedMesh;
            if (mesh == null || mesh.VertexList.Count == 0) return false;

            ShapeMath.ToLocal(ray, transform, out Vector3 o, out Vector3 d);
            if (!ShapeMath.SlabRange(o, d, mesh.bounds, out float enter, out float exit, out _) || exit < 0f || enter > maxDistance)
            {
                return false;
            }

            List<Vector3> v = mesh.VertexList;
            float best = float.PositiveInfinity;
            Vector3 bestNormal = Vector3.zero;
            foreach (int[] tris in mesh.SubMeshList)
            {
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    int ia = tris[i], ib = tris[i + 1], ic = tris[i + 2];
                    if (ia < 0 || ib < 0 || ic < 0 || ia >= v.Count || ib >= v.Count || ic >= v.Count) continue;
                    if (ShapeMath.RayTriangleFront(o, d, v[ia], v[ib], v[ic], out float t, out Vector3 n) && t < best)
                    {
                        best = t;
                        bestNormal = n;
                    }
                }
            }
            if (float.IsPositiveInfinity(best) || best > maxDistance) return false;
            hit = new RaycastHit
            {
                point = ray.origin + ray.direction * best,
                normal = ShapeMath.NormalToWorld(bestNormal, transform),
                distance = best,
                collider = this,
            };
            return true;
        }
    }
}
