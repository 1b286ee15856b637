/*
 * Creates a child GameObject for a cable mesh that carries a filter, a renderer and a collider,
 * and keeps references to all three so callers can fill the mesh and toggle it. After Init or
 * InitPre has run, a caller writes vertices into MeshFilter.mesh and assigns a collider mesh.
 * SetVisible is valid only after one of the init methods has run.
 */
using UnityEngine;

public class BuildComponentPowerCableMesh
{
    public MeshCollider MeshCollider;

    public MeshFilter MeshFilter;

    public MeshRenderer MeshRenderer;

    public BuildComponentPowerCableMesh()
    {
    }

    /// <summary>
    /// Places the new object at the parent's local origin, so mesh vertices written in the parent's
    /// space line up without any offset.
    /// </summary>
    public void Init(Transform parent, Material material, string name)
    {
        GameObject gameObject = new GameObject();
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.name = name;
        MeshFilter = gameObject.AddComponent<MeshFilter>();
        MeshRenderer = gameObject.AddComponent<MeshRenderer>();
        // Shadow casting is turned off, so the cable geometry casts no shadows.
        MeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        MeshCollider = gameObject.AddComponent<MeshCollider>();
        // A fresh empty Mesh is assigned so the filter does not fall back to a shared asset. The
        // collider gets no mesh here.
        MeshFilter.mesh = new Mesh();
        MeshRenderer.sharedMaterial = material;
    }

    /// <summary>
    /// Does the same setup as Init, step for step.
    /// </summary>
    public void InitPre(Transform parent, Material material, string name)
    {
        GameObject gameObject = new GameObject();
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.name = name;
        MeshFilter = gameObject.AddComponent<MeshFilter>();
        MeshRenderer = gameObject.AddComponent<MeshRenderer>();
        MeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        MeshCollider = gameObject.AddComponent<MeshCollider>();
        MeshFilter.mesh = new Mesh();
        MeshRenderer.sharedMaterial = material;
    }

    /// <summary>
    /// Toggles the renderer and the collider together, so a hidden mesh is neither drawn nor hit by
    /// physics queries.
    /// </summary>
    public void SetVisible(bool isVisible)
    {
        MeshRenderer.enabled = isVisible;
        MeshCollider.enabled = isVisible;
    }
}
