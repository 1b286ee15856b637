/*
 * Keeps a pooled object attached to a target transform by replaying a local offset captured when
 * it was attached. LateUpdate runs the 15000-unit despawn timer and then copies the target's pose
 * plus that offset. Visibility follows the same cave-layer rule as shells, and Save/Load cover
 * only the despawn timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolObjectStickProjectile : PoolObject
{
    
    [SerializeField]
    public NTTimerCoolDown ntTimerDespawn;
    [SerializeField]
    public List<Renderer> Renderers;

    /// <summary>
    /// When null, the object stays wherever it was left instead of following anything.
    /// </summary>
    public Transform StickTransform;

    public PoolObjectStickProjectile()
    {
        ntTimerDespawn = new NTTimerCoolDown(15000);
        LocalStickPosition = Vector3.zero;
        LocalStickRoattion = Quaternion.identity;
    }

    public void Load(SavePoolObjectStickProjectile save)
    {
        ntTimerDespawn.Load(save.saveNTTimer);
        
    }

    public SavePoolObjectStickProjectile Save()
    {
        SavePoolObjectStickProjectile save = new SavePoolObjectStickProjectile
        {
            saveNTTimer = ntTimerDespawn.Save()
        };
        return save;

    }

    

    /// <summary>
    /// Activates the objects
    /// </summary>
    public override void ActivateObject()
    {
        IsActive = true;
        base.ActivateObject();
        SetVisible(true);
        ResetTransparency();

    }

    /// <summary>
    /// Deactiavtes the object and reinserts it in the object pool
    /// </summary>
    public override void DeActivateObject()
    {
        IsActive = false;
        base.DeActivateObject();
        


        transform.position = Vector3.zero;
        SetVisible(false);


    }


    /// <summary>
    /// LateUpdate runs after Update, so the object follows the target's pose after the target has
    /// moved this frame.
    /// </summary>
    void LateUpdate()
    {
        if (!IsActive)
        {
            return;
        }
        ntTimerDespawn.Update();
        if (ntTimerDespawn.CheckWithReset())
        {
            DeActivateObject();
            return;
        }

        if (StickTransform == null)
        {
            return;
        }
        // The stored offset is already scaled by the target's lossyScale, so only the target's
        // rotation is applied here.
        transform.position = StickTransform.position + StickTransform.rotation * LocalStickPosition;
        transform.rotation =StickTransform.rotation * LocalStickRoattion;



    }

    /// <summary>
    /// Reparents to the target to read the local pose, then restores the previous parent; with
    /// SetParent's default the world pose stays the same. An object 1 unit along the target's local
    /// x axis with a target scale of 2 reads a localPosition of 0.5, which is scaled back to 1.
    /// </summary>
    public void ReInitStickTransform(Transform stickTransform)
    {
        StickTransform = stickTransform;

        if (StickTransform == null)
        {
            LocalStickPosition = Vector3.zero;
            LocalStickRoattion = Quaternion.identity;
        }
        else
        {
            Transform prevParent = transform.parent;
            transform.SetParent(stickTransform);
            LocalStickPosition =  Vector3.Scale(transform.localPosition, stickTransform.lossyScale);
            LocalStickRoattion = transform.localRotation;
            transform.SetParent(prevParent);
        }

    }

    /// <summary>
    /// Visible when CAVE_TRANSPARENT_LAYER is at least the chunk's y index minus 1; outside any
    /// terrain block the visibility is left unchanged.
    /// </summary>
    public override void ResetTransparency()
    {
        TerrainBlock terrainBlock = TF.GetTerrainBlockByGlobalPosition(transform.position);
        if (terrainBlock == null)
        {
            return;
        }

        int caveTransparentLayer = TransparentLayerManager.CAVE_TRANSPARENT_LAYER;

        bool isVisible = caveTransparentLayer >= terrainBlock.TerrainChunk3Y.TerrainChunkIndex.y - (1);
        SetVisible(isVisible);
    }

    void SetVisible(bool isVisible)
    {
       foreach (Renderer itemRenderer in Renderers)
        {
            itemRenderer.enabled = isVisible;
        }
    }
}
