using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the scene's preview objects that tools share: the valid/invalid preview meshes of the
/// destroy tool for each kind of build part (DestroyBuildComponentsInfoTotal draws into them), the
/// block marker of a colonist job target and the combat range line. Init hides them all; DestroyAll
/// empties the preview meshes and hides everything when a world is left.
/// </summary>
public class VisualisationManager : MonoBehaviour
{
    #region Destroy previews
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
    #endregion

    /// <summary>
    /// Marker put on the block a colonist job is about to target.
    /// </summary>
    public Transform VisualizerTerrainBlockNpcJob;

    public VizualizerCombatRange VizualizerCombatRange;

    private MeshFilter[] GetDestroyPreviews()
    {
        return new MeshFilter[]
        {
            MeshFilterDestroyBuildComponentsValid, MeshFilterDestroyBuildComponentsInvalid,
            MeshFilterDestroyPowerCablesValid, MeshFilterDestroyPowerCablesInvalid,
            MeshFilterDestroyRoofRoofValid, MeshFilterDestroyRoofRoofInvalid,
            MeshFilterDestroyRoofBaseValid, MeshFilterDestroyRoofBaseInvalid,
            MeshFilterDestroyFloorValid, MeshFilterDestroyFloorInvalid,
            MeshFilterDestroyWallValid, MeshFilterDestroyWallInvalid,
            MeshFilterDestroyWindowFrameValid, MeshFilterDestroyWindowFrameInvalid,
            MeshFilterDestroyDoorFrameValid, MeshFilterDestroyDoorFrameInvalid,
            MeshFilterDestroyConstructionInnerValid, MeshFilterDestroyConstructionInnerInvalid
        };
    }

    /// <summary>
    /// Gives each destroy preview its own empty mesh and hides every preview object.
    /// </summary>
    public void Init()
    {
        foreach (MeshFilter meshFilter in GetDestroyPreviews())
        {
            if (meshFilter == null)
            {
                continue;
            }
            if (meshFilter.sharedMesh == null)
            {
                meshFilter.sharedMesh = new Mesh();
            }
            meshFilter.gameObject.SetActive(false);
        }
        HideMarkers();
    }

    /// <summary>
    /// Leaving a world: preview meshes are emptied and all preview objects hidden.
    /// </summary>
    public IEnumerator DestroyAll()
    {
        foreach (MeshFilter meshFilter in GetDestroyPreviews())
        {
            if (meshFilter == null)
            {
                continue;
            }
            if (meshFilter.sharedMesh != null)
            {
                meshFilter.sharedMesh.Clear();
            }
            meshFilter.gameObject.SetActive(false);
        }
        HideMarkers();
        yield return null;
    }

    private void HideMarkers()
    {
        if (VisualizerTerrainBlockNpcJob != null)
        {
            VisualizerTerrainBlockNpcJob.gameObject.SetActive(false);
        }
        if (VizualizerCombatRange != null)
        {
            VizualizerCombatRange.SetVisible(false);
        }
    }
}
