using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Disposal (e.g. a corpse pit): a body carried in is destroyed (NTDestroyItemServer); special
/// items put into its slots otherwise decay there DecayMultiplier times faster. Each slot remembers
/// when its item came in, so the item's decay can be worked out at any time. The owner chooses per item kind whether it may be put in
/// (IsValids) and below which value it is taken (UnderValues).
/// </summary>
public class BuildComponentDisposal : BuildComponent
{
    public bool[] IsValids = new bool[0];
    public float[] UnderValues = new float[0];

    /// <summary>
    /// Game time each slot's item was put in, by slot index.
    /// </summary>
    private Dictionary<int, long> timeStampsAdded = new Dictionary<int, long>();

    private float DecayMultiplier
    {
        get
        {
            ItemBuildComponentDisposal item = this.ItemBuildComponent as ItemBuildComponentDisposal;
            return item == null ? 1f : item.PSIBuildComponentDisposal.DecayMultiplier;
        }
    }

    public void NT_AddItem(NTS_BuildComponentAddItem nts)
    {
        int index = nts.NTS_BuildComponentItemSlot.Index;
        if (this.BCI.BCItemSlots == null || index < 0 || index >= this.BCI.BCItemSlots.Count)
        {
            return;
        }
        ItemUnitResource itemUnit = NTS_ItemUnitResource.ConvertTo(nts.NTS_BuildComponentItemSlot.NTS_ItemUnit);
        this.BCI.BCItemSlots[index].AddAndSet(itemUnit, this.BuildComponentTransparentConroller != null && this.BuildComponentTransparentConroller.IsVisible);
        this.timeStampsAdded[index] = nts.TimeStamp;
        OnAddItem(itemUnit);
    }

    /// <summary>
    /// The slot's item as it is at timeStamp: its decay went on DecayMultiplier times faster since
    /// it was put in.
    /// </summary>
    public ItemUnitResource GetItemUnitDisposalAt(int index, long timeStamp)
    {
        if (this.BCI.BCItemSlots == null || index < 0 || index >= this.BCI.BCItemSlots.Count)
        {
            return ItemUnitResource.Null();
        }
        ItemUnitResource itemUnit = this.BCI.BCItemSlots[index].ItemUnit;
        long timeStampAdded;
        if (this.timeStampsAdded.TryGetValue(index, out timeStampAdded) && timeStamp > timeStampAdded)
        {
            float seconds = (timeStamp - timeStampAdded) / 1000f;
            itemUnit.Status.StatusDecay = Mathf.Max(0f, itemUnit.Status.StatusDecay - seconds * this.DecayMultiplier);
        }
        return itemUnit;
    }

    public void NT_RemoveItem(NTS_BuildComponentRemoveItem nts)
    {
        int index = nts.NTS_BuildComponentItemSlot.Index;
        if (this.BCI.BCItemSlots == null || index < 0 || index >= this.BCI.BCItemSlots.Count)
        {
            return;
        }
        ItemUnitResource itemUnit = NTS_ItemUnitResource.ConvertTo(nts.NTS_BuildComponentItemSlot.NTS_ItemUnit);
        this.BCI.BCItemSlots[index].SetNull();
        this.timeStampsAdded.Remove(index);
        OnRemoveItem(itemUnit, nts.TimeStamp);
    }

    /// <summary>
    /// Server: the body put in is destroyed, on the clients too.
    /// </summary>
    public void NTDestroyItemServer(int index)
    {
        NTS_BuildComponentDisposalDestroyItem nts = new NTS_BuildComponentDisposalDestroyItem { TimeStamp = NTTimeManager.NTTimeGame, NTIdentityIDBuildComponent = this.NTIdentity.ID, Index = index };
        NTDestroyItem(nts);
        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentDisposalDestroyItemServer(nts);
    }

    /// <summary>
    /// The slot is emptied and the creature it held (a body) is destroyed.
    /// </summary>
    public void NTDestroyItem(NTS_BuildComponentDisposalDestroyItem nts)
    {
        Creature creature = this.BCI.BCItemSlots[nts.Index].ItemUnit.ReferencedObject as Creature;
        this.BCI.BCItemSlots[nts.Index].SetNull();
        this.timeStampsAdded.Remove(nts.Index);
        if (creature != null)
        {
            Log.Writeln(Log.INFO, "Disposed " + creature.CreatureControlInfo.GetFullName() + " in " + this.ItemBuildComponent.PSIItem.Title + " at " + this.TerrainBlock.TerrainBlockIndex);
            MainManager.NpcManager.DestroyCreature(creature, nts.TimeStamp);
        }
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentDisposal nts)
    {
        this.IsValids = nts.IsValids ?? new bool[0];
        this.UnderValues = nts.UnderValues ?? new float[0];
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }
}
