/*
 * Represents one sleeping place in a bed build component and ties an NPC, a progress lock and an
 * assigned-NPC UI panel to a slot index. Init stores the owning bed and the index and creates the
 * UI panel, and Destroy hands that panel back to the icons overview panel. Save and Load turn a
 * slot into the bed's network identity ID plus the index, and back into the bed's own slot
 * instance. The two static TryLink methods keep an NPC's current bed slot and the slot's lock in
 * step: the direct one sets both, and the outside one sets only the lock.
 */
using System;
using UnityEngine;

[Serializable()]
public class BedNpcSlot
{
    [SerializeField]
    public Transform TransformSleepPosition;
    /// <summary>
    /// Marks the slot as claimed; both TryLink methods lock and unlock it with the NPC as the
    /// referenced object.
    /// </summary>
    public TProgressLock ProgressLockNpc = new TProgressLock();
    public BuildComponentBed BuildComponent;
    /// <summary>
    /// IsLinked checks only this field, and nothing in this class assigns it.
    /// </summary>
    public Npc ReferencedNpc;
    public int Index;
    public UIIconNpcAssignedPanelScript UINpcAssignPanel;

    public BedNpcSlot(){

    }

    public void Init(BuildComponentBed buildComponent, int index)
    {
        this.BuildComponent = buildComponent;
        this.Index = index;

        // Each slot gets its own panel, and Destroy must release it or it stays in the overview
        // panel.
        this.UINpcAssignPanel = MainManager.UIManager.UIIconsOverviewPanel.CreateUINpcAssignedPanel();
        this.UINpcAssignPanel.ReInit(this);
    }

    public void Destroy()
    {
        MainManager.UIManager.UIIconsOverviewPanel.DestroyUINpcAssignedPanel(this.UINpcAssignPanel);
    }

    public bool IsLinked()
    {
        return this.ReferencedNpc != null;
    }

    public static BedNpcSlot Load(SaveBedNpcSlot save)
    {
        BuildComponentBed buildComponent = NTIdentityManager.GetObjectAs<BuildComponentBed>(save.NTIdentiyIDBed);
        // If the saved ID resolves to no bed, Load returns null instead of a slot.
        if (buildComponent == null)
        {
            return null;
        }

        // Returns the bed's existing slot instance rather than a new object, and an out-of-range
        // saved index throws.
        return buildComponent.BedSlots[save.Index];
    }

    public static SaveBedNpcSlot Save(BedNpcSlot slot)
    {
        if(slot == null || slot.BuildComponent == null)
        {
            // An ID of -1 marks "no slot", and Index keeps its default of 0.
            return new SaveBedNpcSlot { NTIdentiyIDBed = -1 };
        }

        return new SaveBedNpcSlot
        {
            NTIdentiyIDBed = slot.BuildComponent.NTIdentity.ID,
            Index = slot.Index
        };
    }

    public static void TryLinkToBedDirect(Npc npc, BuildComponentBed BuildComponentBed, bool isLinked, int slotIndex)
    {
        if(npc == null)
        {
            return;
        }

        if(BuildComponentBed == null)
        {
            // A null bed clears the NPC's current slot without touching any lock.
            npc.NpcStatusController.BedNpcSlotCurrent = null;
            return;
        }

        if (isLinked && BuildComponentBed != null)
        {
            Log.Writeln(Creature.TryGetNemeOfCreature(npc) + "SET LINKED");
            npc.NpcStatusController.BedNpcSlotCurrent = BuildComponentBed.BedSlots[slotIndex];
            // Takes the lock only when it is free. A slot already locked stays with its holder,
            // but this NPC still records it as its current slot.
            if (!npc.NpcStatusController.BedNpcSlotCurrent.ProgressLockNpc.IsLocked())
            {
                npc.NpcStatusController.BedNpcSlotCurrent.ProgressLockNpc.SetLockedNT(npc, true, npc.NTIdentity.OwnerID);
            }
        }
        else if(!isLinked)
        {
            // Unlinking an NPC that has no current slot does nothing.
            if(npc.NpcStatusController.BedNpcSlotCurrent == null)
            {
                return;
            }

            // Releases the lock only while the slot's bed is not destroyed; the NPC's reference is
            // cleared in either case.
            if (!BMF.IsBCDestroyed(npc.NpcStatusController.BedNpcSlotCurrent.BuildComponent) && npc.NpcStatusController.BedNpcSlotCurrent.ProgressLockNpc.IsLocked())
            {
                npc.NpcStatusController.BedNpcSlotCurrent.ProgressLockNpc.SetLockedNT(npc, false, npc.NTIdentity.OwnerID);
            }

            Log.Writeln(Creature.TryGetNemeOfCreature(npc) + "SET TO NULL");
            npc.NpcStatusController.BedNpcSlotCurrent = null;
        }
    }

    public static void TryLinkToBedOutside(Npc npc, BuildComponentBed buildComponentBed, bool isLinked, int slotIndex)
    {
        if (npc == null || buildComponentBed == null)
        {
            return;
        }

        // An index past the end falls back to slot 0, so index 3 on a two-slot bed uses slot 0.
        // Negative indexes are not caught.
        if (slotIndex >= buildComponentBed.BedSlots.Count)
        {
            slotIndex = 0;
        }

        if(isLinked)
        {
            // Unlike the direct variant, this locks without first checking the lock, and it leaves
            // the NPC's current slot unchanged.
            buildComponentBed.BedSlots[slotIndex].ProgressLockNpc.SetLockedNT(npc, true, npc.NTIdentity.OwnerID);
        }
        else if(!isLinked)
        {
            // Unlocks only when this NPC holds the lock, so it cannot free a slot claimed by
            // another NPC.
            if(buildComponentBed.BedSlots[slotIndex].ProgressLockNpc.GetReferencedObject() == npc)
            {
                buildComponentBed.BedSlots[slotIndex].ProgressLockNpc.SetLockedNT(npc, false, npc.NTIdentity.OwnerID);
            }
        }
    }
}
