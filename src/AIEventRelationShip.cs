using System.Collections.Generic;

/// <summary>
/// Something between colonists: they became partners, married, broke up, or fight each other
/// (FIGHT, during which each of them has a relationship break-down that points at this event). It
/// lasts its time, and ends early when fewer than two of the colonists are still alive.
/// </summary>
public class AIEventRelationShip : AIEvent
{
    public enum TYPE
    {
        PARTNER,
        FIGHT,
        MARRIAGE,
        BREAKUP
    }

    public TYPE Type;

    private List<Npc> npcs = new List<Npc>();

    public AIEventRelationShip()
    {

    }

    /// <summary>
    /// time is in seconds; the timer takes milliseconds.
    /// </summary>
    public void AfterInit(TYPE type, List<Npc> npcs, float time, long timeStamp)
    {
        this.Type = type;
        this.npcs.Clear();
        foreach (Npc npc in npcs)
        {
            if (npc != null && !this.npcs.Contains(npc))
            {
                this.npcs.Add(npc);
            }
        }
        NTTimerMinTime.ReInit(timeStamp, (long)(time * 1000f));
    }

    /// <summary>
    /// The colonists of the event that still exist; never holds null.
    /// </summary>
    public List<Npc> GetNpcs()
    {
        this.npcs.RemoveAll(x => x == null);
        return this.npcs;
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        Close();
        return false;
    }

    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        int countAlive = 0;
        foreach (Npc npc in GetNpcs())
        {
            if (!npc.NpcStatusController.IsDead())
            {
                countAlive++;
            }
        }

        if (countAlive < 2)
        {
            return REMOVE_REASON.ENDED;
        }

        return base.UpdateAIEventAndCheckDestroy();
    }

    /// <summary>
    /// A fight ends with the event: the colonists come back to their senses.
    /// </summary>
    public override void DestroyBoth(long timeStamp)
    {
        base.DestroyBoth(timeStamp);

        if (Type != TYPE.FIGHT)
        {
            return;
        }

        foreach (Npc npc in GetNpcs())
        {
            if (npc.AIControllerMentalBreakDown != null && npc.AIControllerMentalBreakDown.AIEventRelationShipID == EventID)
            {
                AINpcManager.RemoveNpcBreakDown(npc);
            }
        }
    }

    public override bool IsGoToLocationVisible()
    {
        return GetNpcs().Count > 0;
    }

    public override bool TryGoToLocation(int ownerID)
    {
        foreach (Npc npc in GetNpcs())
        {
            if (npc.NTIdentity.OwnerID == ownerID)
            {
                return LogInfo.TryGoToTargetPositionFromObject(npc);
            }
        }

        List<Npc> list = GetNpcs();
        return list.Count > 0 && LogInfo.TryGoToTargetPositionFromObject(list[0]);
    }
}
