using System.Collections.Generic;

/// <summary>
/// A chase between players' npcs: the hunters (NpcsB) go after the victims (NpcsA), e.g. escaped
/// captives or an outlaw. The npcs keep their own controllers and jobs; the group only tracks who
/// is still part of the chase and whether it is over, for the event that shows it.
/// </summary>
public class AIControllerNpcPlayerGroup : AIControllerBase
{
    public enum TYPE
    {
        HUNT,
        FIGHT
    }

    public TYPE Type;

    /// <summary>
    /// The victims.
    /// </summary>
    public List<Npc> NpcsA = new List<Npc>();

    /// <summary>
    /// The hunters.
    /// </summary>
    public List<Npc> NpcsB = new List<Npc>();

    /// <summary>
    /// Set by UpdateServer once one side has nobody left who can go on.
    /// </summary>
    public bool IsEventOver;

    public void Init(List<Npc> npcsA, List<Npc> npcsB, TYPE type)
    {
        this.Type = type;
        this.NpcsA = new List<Npc>(npcsA);
        this.NpcsB = new List<Npc>(npcsB);
        this.IsEventOver = false;
    }

    public SaveAIControllerNpcPlayerGroup Save()
    {
        SaveAIControllerNpcPlayerGroup save = new SaveAIControllerNpcPlayerGroup();
        save.Type = this.Type;
        save.IsEventOver = this.IsEventOver;
        save.NTIdentityIdsNpcsA = new int[NpcsA.Count];
        for (int i = 0; i < NpcsA.Count; i++)
        {
            save.NTIdentityIdsNpcsA[i] = NpcsA[i].NTIdentity.ID;
        }
        save.NTIdentityIdsNpcsB = new int[NpcsB.Count];
        for (int i = 0; i < NpcsB.Count; i++)
        {
            save.NTIdentityIdsNpcsB[i] = NpcsB[i].NTIdentity.ID;
        }

        Save(save);

        return save;
    }

    /// <summary>
    /// Npcs that no longer exist are left out.
    /// </summary>
    public void Load(SaveAIControllerNpcPlayerGroup save)
    {
        base.Load(save);

        this.Type = save.Type;
        this.IsEventOver = save.IsEventOver;

        NpcsA.Clear();
        foreach (int id in save.NTIdentityIdsNpcsA)
        {
            Npc npc = NTIdentityManager.GetObjectAs<Npc>(id);
            if (npc != null)
            {
                NpcsA.Add(npc);
            }
        }

        NpcsB.Clear();
        foreach (int id in save.NTIdentityIdsNpcsB)
        {
            Npc npc = NTIdentityManager.GetObjectAs<Npc>(id);
            if (npc != null)
            {
                NpcsB.Add(npc);
            }
        }
    }

    private static bool IsOut(Npc npc)
    {
        return npc == null || npc.NpcStatusController.IsDead() || npc.NpcStatusController.IsImmobilized();
    }

    /// <summary>
    /// Drops the dead and the downed from both sides; the chase is over when either side is empty.
    /// The group is removed by its event, not here, since AINpcManager is walking its list.
    /// </summary>
    public void UpdateServer()
    {
        if (IsEventOver)
        {
            return;
        }

        NpcsA.RemoveAll(IsOut);
        NpcsB.RemoveAll(IsOut);

        if (NpcsA.Count == 0 || NpcsB.Count == 0)
        {
            IsEventOver = true;
        }
    }

    /// <summary>
    /// A member that ran out of jobs has given up the chase and leaves it.
    /// </summary>
    public override void SeachNewJobForServer(object referencedObject)
    {
        Npc npc = referencedObject as Npc;
        if (npc == null)
        {
            return;
        }

        if (NpcsA.Remove(npc) || NpcsB.Remove(npc))
        {
            Log.Writeln(Log.INFO, "AINpcPlayerGroup " + ID + ": " + npc.CreatureControlInfo.GetFullName() + " left the chase");
        }
    }

    public override void RemoveSomething(object removeObject, long timeStamp)
    {
        Npc npc = removeObject as Npc;
        NpcsA.Remove(npc);
        NpcsB.Remove(npc);
    }

    public override bool IsDestoyed()
    {
        return NpcsA.Count == 0 || NpcsB.Count == 0;
    }

    public override List<int> GetCreatureInitIDList()
    {
        creatureSpawnIdsDontForgetClearAtBegin.Clear();

        foreach (Npc npc in NpcsA)
        {
            creatureSpawnIdsDontForgetClearAtBegin.Add(npc.NTIdentity.ID);
        }
        foreach (Npc npc in NpcsB)
        {
            creatureSpawnIdsDontForgetClearAtBegin.Add(npc.NTIdentity.ID);
        }

        return creatureSpawnIdsDontForgetClearAtBegin;
    }
}
