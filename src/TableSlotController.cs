using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The seats of a table. Each seat is a point of the table's prefab where a colonist sits to eat;
/// its lock says who is sitting there. TryGetValidTableSlot finds a free seat a colonist can walk
/// to.
/// </summary>
public class TableSlotController : MonoBehaviour
{
    /// <summary>
    /// A seat found for a colonist: the block to walk to, the table, the seat's index and the
    /// direction (y angle) to face while eating. The default value is not valid.
    /// </summary>
    public struct TableSlotInfo
    {
        public bool IsValid;
        public TerrainBlock TerrainBlock;
        public BuildComponent BuildComponent;
        public int SlotIndex;
        public float EndRotation;
    }

    /// <summary>
    /// One seat: where it is in the prefab and who sits there.
    /// </summary>
    [System.Serializable]
    public class TableNpcSlot
    {
        public Transform TransformSeat;
        public TProgressLock ProgressLockInNpcProgress = new TProgressLock();

        public TerrainBlock GetTerrainBlock()
        {
            if (TransformSeat == null)
            {
                return null;
            }
            return TF.GetTerrainBlockByGlobalPosition(TransformSeat.position);
        }
    }

    [SerializeField]
    public BuildComponent BuildComponent;

    [SerializeField]
    public List<TableNpcSlot> TableNpcSlots = new List<TableNpcSlot>();

    /// <summary>
    /// The first seat that is free and that the mover has a path to; the default (not valid)
    /// info when there is none.
    /// </summary>
    public TableSlotInfo TryGetValidTableSlot(MoveController moveController)
    {
        if (BuildComponent == null)
        {
            BuildComponent = GetComponent<BuildComponent>();
        }
        for (int i = 0; i < TableNpcSlots.Count; i++)
        {
            TableNpcSlot slot = TableNpcSlots[i];
            if (slot.ProgressLockInNpcProgress.IsLocked())
            {
                continue;
            }
            TerrainBlock terrainBlock = slot.GetTerrainBlock();
            if (terrainBlock == null || !TerrainPathManager.IsTerrainPathValidOnly(moveController, terrainBlock))
            {
                continue;
            }
            return new TableSlotInfo()
            {
                IsValid = true,
                TerrainBlock = terrainBlock,
                BuildComponent = BuildComponent,
                SlotIndex = i,
                EndRotation = slot.TransformSeat.eulerAngles.y
            };
        }
        return new TableSlotInfo();
    }
}
