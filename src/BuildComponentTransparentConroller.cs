/*
 * Controls whether one build component's renderers are drawn and which layer its colliders sit on,
 * based on the transparent mode TransparentLayerManager reports for its terrain block. Init must
 * run first: it saves the object's original layer and collects its mesh and skinned mesh renderers
 * and its colliders. ResetTransparency and ResetTransparencyRoof then enable or disable the
 * renderers and move collider objects between the saved layer and a transparent layer. The ReInit
 * methods only swap materials and leave visibility to the reset methods.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BuildComponentTransparentConroller
{
    /// <summary>
    /// Holds the last material set by a ReInit method; chimneys get theirs from BuildWallManager in
    /// TryInitFromMaterialManager.
    /// </summary>
    [SerializeField]
    public Material MaterialNormal;
    public Color ColorPreSpecial;
    public TerrainBlock TerrainBlock;
    public BuildComponentBase BuildComponentBase;

    private GameObject linkedGameObject;
    /// <summary>
    /// Original layer of the linked object, restored on colliders whenever the component becomes
    /// visible again.
    /// </summary>
    private int saveLayer;

    public List<Renderer> Renderers = new List<Renderer>();
    public List<Collider> Colliders = new List<Collider>();

    public bool IsPre { get; private set; }
    public bool IsFoundation { get; private set; }

    public bool IsVisible { get; private set; }

    public void TryInitFromMaterialManager(BuildComponentBase buildComponentBase)
    {
        IsVisible = true;

        // Only chimneys are given a material here; other components keep the serialized one.
        if (buildComponentBase as BuildComponentChimney)
        {
            BuildWallManager.MaterialNormalSet mn = BuildWallManager.GetChimneyMaterial(buildComponentBase.ItemBuildComponent);
            MaterialNormal = mn.MatN;
        }
    }

    public void Init(BuildComponentBase buildComponentBase, GameObject gameObject, TerrainBlock terrainBlock, bool isPre)
    {
        linkedGameObject = gameObject;
        saveLayer = linkedGameObject.layer;

        // Both renderer kinds go into the one Renderers list, so every later visibility and
        // material loop covers them.
        Tools.GetAllMeshRenderers(linkedGameObject.transform, Renderers);
        Tools.GetAllSkinnedMeshRenderers(linkedGameObject.transform, Renderers);

        Tools.GetAllColliders(linkedGameObject.transform, Colliders);
        IsPre = isPre;
        TerrainBlock = terrainBlock;
        BuildComponentBase = buildComponentBase;
    }

    public void ReInitNewMaterialsPre(Material mN, Color colorPre)
    {
        MaterialNormal = mN;
        foreach(Renderer r in Renderers)
        {
            r.material = mN;
        }
        ColorPreSpecial = colorPre;
    }

    public void ReInitNewMaterials(Material mN)
    {
        MaterialNormal = mN;
        foreach (Renderer r in Renderers)
        {
            r.material = mN;
        }
    }

    /// <summary>
    /// Same as ReInitNewMaterials, but renderers in renderersN keep their current material.
    /// </summary>
    public void ReInitNewMaterialsExpect(Material mN, List<Renderer> renderersN)
    {
        MaterialNormal = mN;
        foreach (Renderer r in Renderers)
        {
            if (!renderersN.Contains(r))
            {
                r.material = mN;
            }
        }
    }

    public void ResetTransparency()
    {
        BUILD_TRANSPARENT_MODE btm = TransparentLayerManager.GetBuildTransparentMode(TerrainBlock);

        int transLayer = TransparentLayerManager.CAVE_TRANSPARENT_LAYER;

        // Full visibility and half-wall mode both enable all renderers and restore the saved
        // layer.
        if (TransparentLayerManager.IsRoofAndWallVisible(btm))
        {
            foreach (Renderer r in Renderers)
            {
                r.enabled = true;
            }
            foreach (Collider c in Colliders)
            {
                c.gameObject.layer = saveLayer;
            }
            IsVisible = true;
        }
        else if(btm == BUILD_TRANSPARENT_MODE.HALF_WALLS_T)
        {
            foreach (Renderer r in Renderers)
            {
                r.enabled = true;
            }
            foreach (Collider c in Colliders)
            {
                c.gameObject.layer = saveLayer;
            }
            IsVisible = true;
        }
        else
        {
            // In any other mode only a foundation stays visible, and only when the cave
            // transparent layer is at least its chunk's Y index minus one, e.g. chunk y 5 needs 4
            // or more.
            bool isvisible = IsFoundation && transLayer >= TerrainBlock.TerrainChunk3Y.TerrainChunkIndex.y - 1;
            foreach(Renderer r in Renderers)
            {
                r.enabled = isvisible;
            }
            foreach (Collider c in Colliders)
            {
                // Hidden colliders move to the transparent layer, using the pre variant for pre
                // components.
                c.gameObject.layer = isvisible ? saveLayer : GetTransparentLayer();
            }
            IsVisible = isvisible;
        }
    }

    public void ResetTransparencyRoof()
    {
        // Roofs use the mode of the block's chunk rather than the mode of the block itself.
        BUILD_TRANSPARENT_MODE btm = TransparentLayerManager.GetBuildTransparentMode(TerrainBlock.TerrainChunk3Y);

        if (!TransparentLayerManager.IsRoofVisible(btm))
        {
            foreach (Renderer r in Renderers)
            {
                r.enabled = false;
            }
            foreach (Collider c in Colliders)
            {
                c.gameObject.layer = GetTransparentLayer();
            }
        }
        else
        {
            foreach (Renderer r in Renderers)
            {
                r.enabled = true;
            }
            foreach (Collider c in Colliders)
            {
                c.gameObject.layer = saveLayer;
            }
        }
    }

    private int GetTransparentLayer()
    {
        return IsPre ? Settings.LAYER_BUILDCOMPONENT_PRE_TRANSPARENT : Settings.LAYER_BUILDCOMPONENT_TRANSPARENT;
    }

    /// <summary>
    /// Swaps in the emission material, then reapplies visibility, because ReInitNewMaterials does
    /// not change the enabled flags.
    /// </summary>
    public void LinkEmission(Material matE)
    {
        ReInitNewMaterials(matE);
        ResetTransparency();
    }

    public void SetIsFoundation(bool isFoundation)
    {
        IsFoundation = isFoundation;
        // Reapplies visibility through the owning component's ResetTransparency, so Init must
        // already have set BuildComponentBase.
        BuildComponentBase.ResetTransparency();
    }

    public void SetLayers(bool isTransparent)
    {
        foreach(Collider c in Colliders)
        {
            // Unlike GetTransparentLegacyLayer logic in GetTransparentLayer, this always uses the
            // non-pre transparent layer, even for pre components.
            c.gameObject.layer = isTransparent ? Settings.LAYER_BUILDCOMPONENT_TRANSPARENT : saveLayer;
        }
    }
}
