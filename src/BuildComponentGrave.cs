using System;

/// <summary>
/// A grave. It can be reserved for (linked to) a colonist, the one to be buried in it.
/// </summary>
public class BuildComponentGrave : BuildComponent
{
    public enum GRAVE_TYPE { CHEAP, NORMAL, EXPENSIVE }

    /// <summary>
    /// The colonist the grave is kept for, null when free.
    /// </summary>
    public Npc LinkedNpc;

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives CHEAP, the kind an
    /// omitted key stands for.
    /// </summary>
    public static GRAVE_TYPE GetGraveTypeOfKey(string key)
    {
        try
        {
            return (GRAVE_TYPE)Enum.Parse(typeof(GRAVE_TYPE), key.ToUpper());
        }
        catch
        {
            return GRAVE_TYPE.CHEAP;
        }
    }

    /// <summary>
    /// The grave's panel: the colonist chosen in the pick-a-colonist pop-up (null frees the grave) is
    /// asked for at the host, as a bed's slot is (slot 0).
    /// </summary>
    public void SendLinkNpc(Npc npc)
    {
        NTS_BuildComponentLinkNpc nts = new NTS_BuildComponentLinkNpc();
        nts.NTIdentityIDBuildComponent = NTIdentity.ID;
        nts.NTIdentityIDNpc = npc == null ? -1 : npc.NTIdentity.ID;

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentLinkNpcClient(nts);
    }

    public void LinkNpcServer(NTS_BuildComponentLinkNpc nts)
    {
        nts.TimeStamp = NTTimeManager.NTTimeGame;
        LinkNpcClient(nts);
        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentLinkNpcServer(nts);
    }

    /// <summary>
    /// The colonist's former grave and the grave's former colonist are let go.
    /// </summary>
    public void LinkNpcClient(NTS_BuildComponentLinkNpc nts)
    {
        Npc npc = nts.NTIdentityIDNpc == -1 ? null : NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpc);
        if (LinkedNpc != null)
        {
            LinkedNpc.NpcStatusController.GraveNpcSlot = null;
        }
        if (npc != null && npc.NpcStatusController.GraveNpcSlot != null)
        {
            npc.NpcStatusController.GraveNpcSlot.LinkedNpc = null;
        }
        LinkedNpc = npc;
        if (npc != null)
        {
            npc.NpcStatusController.GraveNpcSlot = this;
        }
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// Server: the body of the grave's colonist, carried to it, is buried: it lies in the grave's
    /// slot (where the searches for the grave's jobs find it held).
    /// </summary>
    public void BuryCreatureServer(long timeStamp)
    {
        NTS_BuildComponentGraveBuryCreature nts = new NTS_BuildComponentGraveBuryCreature { TimeStamp = timeStamp, NTIdentityIDBuildComponent = NTIdentity.ID };
        BuryCreature(nts);
        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentGraveBuryCreatureServer(nts);
    }

    public void BuryCreature(NTS_BuildComponentGraveBuryCreature nts)
    {
        BCI.BCItemSlots[0].AddAndSet(ItemUnitResource.NewItemUnitResource(LinkedNpc.ItemCreature, 1, LinkedNpc), BuildComponentTransparentConroller.IsVisible);
        Log.Writeln(Log.INFO, "Buried " + LinkedNpc.CreatureControlInfo.GetFullName() + " at " + TerrainBlock.TerrainBlockIndex);
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// A colonist removed from the game frees the graves kept for it.
    /// </summary>
    public static void UnlinkOnDestroy(Npc npc)
    {
        if (npc == null || MainManager.BuildingManager == null)
        {
            return;
        }
        foreach (BuildComponentGrave grave in MainManager.BuildingManager.BuildComponentsGrave)
        {
            if (grave.LinkedNpc == npc)
            {
                grave.LinkedNpc = null;
                PlayerBuildComponentController.TryReInitBuildComponent(grave);
            }
        }
    }
}
