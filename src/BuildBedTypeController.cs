/*
 * Applies one bed-type material, looked up from the bed item and type, as the shared material of
 * every listed bed mesh renderer.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BuildBedTypeController
{
    [SerializeField]
    public List<MeshRenderer> MeshRenderersBed;

    public void SetMaterialbyType(ItemBuildComponentBed item, BuildComponentBed.BED_TYPE bedType)
    {
        foreach(MeshRenderer meshRenderer in MeshRenderersBed)
        {
            meshRenderer.sharedMaterial = BuildWallManager.GetBedTypeMaterial(item, bedType);
        }
    }

}
