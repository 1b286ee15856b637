/*
 * Drives a wall-mounted build component whose only changing state is a picture key. The key,
 * together with PictureType, selects a PictureInfo from BuildPictureManager, and that info's
 * material is copied onto the picture renderer. Loading, local and received network updates, and
 * moves each set the key and then call ResetPictureMaterial, so the key and the visible material
 * stay in step. Saving writes the key back out. A local change also queues a state update under
 * the component's network ID.
 */
using System;
using UnityEngine;

public class BuildComponentOnWall : BuildComponent
{

    public enum ONWALL_TYPE { PICTURE, BANNER }

    [Serializable]
    public class BuildPictureController
    {

        [SerializeField]
        public MeshRenderer MeshRendererPicture;
        [SerializeField]
        public MeshFilter MeshFilterPicture;

        public BuildPictureManager.PICTURE_TYPE PictureType;

        /// <summary>
        /// Starts with a fixed default key, so ResetPictureMaterial can run from
        /// InitBuildComponentOnWall before any save or network update has supplied a key.
        /// </summary>
        public string PictureKey = "default";

        /// <summary>
        /// The lookup uses both the key and PictureType, so the same key can resolve to different
        /// pictures under different types. Assigning sharedMaterial points the renderer at the
        /// looked-up material instead of making an instance.
        /// </summary>
        public void ResetPictureMaterial()
        {
            PictureInfo pictureInfo = BuildPictureManager.GetPictureInfoByKey(PictureKey, PictureType);

            MeshRendererPicture.sharedMaterial = pictureInfo.MaterialPicture;
        }
    }


    public ONWALL_TYPE Type;

    public BuildPictureController PictureController = new BuildPictureController();

    public BuildComponentOnWall()
    {

    }

    public void InitBuildComponentOnWall()
    {
        if (Type == ONWALL_TYPE.PICTURE)
        {
            PictureController.ResetPictureMaterial();
        }
    }

    /// <summary>
    /// Only PICTURE components read the saved key; a BANNER keeps its current key even if the save
    /// holds another.
    /// </summary>
    public void LoadBuildComponentOnWall(SaveBuildComponentOnWall save)
    {
        if (Type == ONWALL_TYPE.PICTURE)
        {
            PictureController.PictureKey = save.KeyPicture;
            PictureController.ResetPictureMaterial();
        }
    }

    /// <summary>
    /// The key is written whatever Type is.
    /// </summary>
    public SaveBuildComponentOnWall SaveBuildComponentOnWall()
    {
        SaveBuildComponentOnWall save = new SaveBuildComponentOnWall();
        save.KeyPicture = PictureController.PictureKey;
        return save;
    }



    //NT

    public void NTStateUpdateClient(PictureInfo pictureInfo)

    {
        // The new key is applied locally before the update is queued under NTIdentity.ID, so this
        // side shows the change at once.
        NTS_StateUpdateBuildComponentOnWall nTS_StateUpdateBuildComponentOnWall = new NTS_StateUpdateBuildComponentOnWall();
        nTS_StateUpdateBuildComponentOnWall.NTIdentityIDBuildComponent = NTIdentity.ID;

        //Set state new values
        nTS_StateUpdateBuildComponentOnWall.KeyPicture = pictureInfo.Key;

        PictureController.PictureKey = nTS_StateUpdateBuildComponentOnWall.KeyPicture;
        PictureController.ResetPictureMaterial();

        //Send stateupdate for all geos
        MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerBuildComponentOnWall.AddStateUpdate(NTIdentity.ID, nTS_StateUpdateBuildComponentOnWall);

        //Try Fire event to all interested parties
        PlayerBuildComponentController.TryReInitBuildComponent(this);

    }

    /// <summary>
    /// Applies an update received from elsewhere; unlike NTStateUpdateClient it queues no further
    /// state update.
    /// </summary>
    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentOnWall nts)
    {
        PictureController.PictureKey = nts.KeyPicture;
        PictureController.ResetPictureMaterial();

        //Try Fire event to all interested parties
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// Sets the picture without a state update or a re-init event.
    /// </summary>
    public void InitFromMove(string pictureKey)
    {
        PictureController.PictureKey = pictureKey;
        PictureController.ResetPictureMaterial();
    }

    public override void DestroyBuildComponent(long timeStamp)

    {
        base.DestroyBuildComponent(timeStamp);

    }
}
