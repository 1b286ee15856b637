/*
 * Component on each pooled tree copy. It holds the trunk and leaf renderers, the collider and the
 * tree being copied. SetVisisble switches all three together, and TryHitTerrainTreeTransparentMesh
 * maps a raycast hit or a collider back to the copy it belongs to.
 */
using UnityEngine;

public class TerrainTreeTransparentMesh : MonoBehaviour
{
    [SerializeField] public MeshFilter MeshFilterTrunks;
    [SerializeField] public MeshRenderer MeshRendererTrunks;
    [SerializeField] public MeshFilter MeshFilterLeafs;
    [SerializeField] public MeshRenderer MeshRendererLeafs;
    [SerializeField] public MeshCollider MeshCollider;
    /// <summary>
    /// Set by TerrainTreeTransparentManager.SetUp and not cleared when the copy is hidden.
    /// </summary>
    public TerrainTree TerrainTree;

    public bool IsVisible = true;
    public void SetVisisble(bool isVisisble)
    {
        // The cached flag, not the components' own enabled state, decides whether anything is
        // written.
        if (IsVisible == isVisisble)
        {
            return;
        }
        IsVisible = isVisisble;
        MeshRendererTrunks.enabled = IsVisible;
        MeshRendererLeafs.enabled = IsVisible;
        MeshCollider.enabled = isVisisble;
    }

    public static TerrainTreeTransparentMesh TryHitTerrainTreeTransparentMesh(RaycastHit hit)
    {
        return TryHitTerrainTreeTransparentMesh(hit.collider);
    }
    /// <summary>
    /// A null collider gives null; otherwise the component is looked up on the collider's own
    /// GameObject, and null is returned if it has none.
    /// </summary>
    public static TerrainTreeTransparentMesh TryHitTerrainTreeTransparentMesh(Collider collider)
    {
        if (collider == null)
        {
            return null;
        }
        TerrainTreeTransparentMesh terrainTreeTransparentMesh = collider.GetComponent<TerrainTreeTransparentMesh>();
        if (terrainTreeTransparentMesh != null)
        {
            return terrainTreeTransparentMesh;
        }
        return null;
    }


}
