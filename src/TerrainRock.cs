using UnityEngine;

/// <summary>
/// A rock lying on a terrain block. It blocks the block above its own, can be mined (the progress
/// counts up to the rock's MineTime) and is drawn by its chunk with one of the item's meshes.
/// </summary>
public class TerrainRock : MonoBehaviour, IDamagable
{
    #region UnitySetter
    [SerializeField]
    public TerrainRockStatusController TerrainRockStatusController = null;
    #endregion UnitySetter

    public TerrainBlock TerrainBlock;
    public float YRotation;
    public int MeshIndex;

    public ItemTerrainRock ItemTerrainRock { get; private set; }

    #region NetworkProperties
    public NTIdentity NTIdentity = new NTIdentity();
    public NTProgressController NTProgressController = new NTProgressController();
    #endregion NetworkProperties

    /// <summary>
    /// The item and block must be set before the database action, which registers the rock on the
    /// block above. Mining effort comes from the item's MineTime.
    /// </summary>
    public void Init(ItemTerrainRock itemTerrainRock, TerrainBlock terrainBlock, int meshIndex, float yRotation, long timeStamp)
    {
        TerrainRockStatusController.Init(this, timeStamp);
        ItemTerrainRock = itemTerrainRock;
        TerrainBlock = terrainBlock;
        MeshIndex = meshIndex;
        YRotation = yRotation;
        transform.rotation = Quaternion.Euler(0, yRotation, 0);
        NTProgressController.ReInit(itemTerrainRock.PSITerrainRock.MineTime);
        TerrainRockManager.MakeTerrainDataBaseAction(this, true, false);
    }
}
