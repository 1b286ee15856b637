/*
 * Drives a pooled physics shell: activation turns on its rigidbody, collider and renderers and
 * restarts a 5000-unit despawn timer, and Update deactivates it when the timer fires. Save/Load
 * keep the pose, velocities and timer. Visibility also depends on the cave transparency layer
 * relative to the terrain chunk the shell is in.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolObjectShell : PoolObject
{
    
    [SerializeField]
    public List<Renderer> Renderers;
    
    [SerializeField]
    public Rigidbody RigidBody;
    [SerializeField]
    public Collider Collider;


    [SerializeField]
    public NTTimerCoolDown ntTimerDespawn = new NTTimerCoolDown(5000);






    public override void InitPoolObject(PoolObjectManager.ObjectPool linkedObjectPool)
    {
        base.InitPoolObject(linkedObjectPool);
    }

    /// <summary>
    /// The manager activates the shell before calling this, which makes the body non-kinematic, so
    /// the velocities set here take effect.
    /// </summary>
    public void Load(SavePOShell save)
    {
        transform.position = save.Position;
        transform.rotation = save.Rotation;
        ntTimerDespawn.Load(save.SaveNTTimer);
        RigidBody.velocity = save.RBVelocity;
        RigidBody.angularVelocity = save.RBAngularVelocity;
    }

    public SavePOShell Save()
    {
        SavePOShell save = new SavePOShell
        {
            Position = transform.position,
            Rotation = transform.rotation,
            SaveNTTimer = ntTimerDespawn.Save(),
            RBVelocity = RigidBody.velocity,
            RBAngularVelocity = RigidBody.angularVelocity
        };
        return save;

    }


    // Update is called once per frame
    void Update()
    {
        if (!IsActive)
        {
            return;
        }
        ntTimerDespawn.Update();
        if (ntTimerDespawn.Check())
        {
            DeActivateObject();
        }
    }

    public override void ActivateObject()
    {
        IsActive = true;
        base.ActivateObject();
        SetVisible(true);
        RigidBody.isKinematic = false;
        RigidBody.detectCollisions = true;
        Collider.enabled = true;
        ntTimerDespawn.SetMin();
        // Runs after SetVisible(true), so a shell below the visible cave layer is hidden right
        // away.
        ResetTransparency();
    }

    public override void DeActivateObject()
    {
        IsActive = false;
        base.DeActivateObject();
        SetVisible(false);
        // Kinematic with collisions off, a parked shell neither simulates nor blocks anything at
        // the origin.
        RigidBody.isKinematic = true;
        RigidBody.detectCollisions = false;
        Collider.enabled = false;
        transform.position = Vector3.zero;
        
    }

    

    /// <summary>
    /// The shell is visible when CAVE_TRANSPARENT_LAYER is at least the chunk's y index minus 1;
    /// for chunk y 5 the layer must be 4 or more. Outside any terrain block the visibility is left
    /// unchanged.
    /// </summary>
    public override void ResetTransparency()
    {
        TerrainBlock terrainBlock = TF.GetTerrainBlockByGlobalPosition(transform.position);
        if(terrainBlock == null)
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
