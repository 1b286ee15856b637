using System;
using System.Collections.Generic;

/// <summary>
/// The per-creature state an AI controller keeps for its members: the job state in the
/// controller's own state enum (stored as its number, so every controller kind can use it), and
/// the blocks the creature walks to (target), checks its arrival at (check) and leaves the map
/// by (leave).
/// </summary>
public class AICCreatureStateController
{
    [Serializable]
    public class AICCreatureStateEntry
    {
        public int State;
        public TerrainBlock TerrainBlockTarget;
        public TerrainBlock TerrainBlockCheck;
        public TerrainBlock TerrainBlockLeave;
    }

    public Dictionary<Creature, AICCreatureStateEntry> Entries = new Dictionary<Creature, AICCreatureStateEntry>();

    private AICCreatureStateEntry GetOrCreateEntry(Creature creature)
    {
        AICCreatureStateEntry entry;
        if (!Entries.TryGetValue(creature, out entry))
        {
            entry = new AICCreatureStateEntry();
            Entries.Add(creature, entry);
        }

        return entry;
    }

    public void AddEntry<T>(Creature creature, T state) where T : Enum
    {
        GetOrCreateEntry(creature).State = Convert.ToInt32(state);
    }

    public void RemoveEntry(Creature creature)
    {
        if (creature != null)
        {
            Entries.Remove(creature);
        }
    }

    public bool HasEntry(Creature creature)
    {
        return creature != null && Entries.ContainsKey(creature);
    }

    /// <summary>
    /// A creature without an entry gets one.
    /// </summary>
    public void ChangeState<T>(Creature creature, T state) where T : Enum
    {
        GetOrCreateEntry(creature).State = Convert.ToInt32(state);
    }

    /// <summary>
    /// The state in the given enum; the enum's first value for a creature without an entry.
    /// </summary>
    public T GetState<T>(Creature creature) where T : Enum
    {
        AICCreatureStateEntry entry;
        int state = creature != null && Entries.TryGetValue(creature, out entry) ? entry.State : 0;
        return (T)Enum.ToObject(typeof(T), state);
    }

    /// <summary>
    /// The state of an npc group member.
    /// </summary>
    public AIControllerNpcGroup.JOB_STATE GetState(Creature creature)
    {
        return GetState<AIControllerNpcGroup.JOB_STATE>(creature);
    }

    public void SetTerrainBlockTarget(Creature creature, TerrainBlock terrainBlock)
    {
        GetOrCreateEntry(creature).TerrainBlockTarget = terrainBlock;
    }

    public void SetTerrainBlockCheck(Creature creature, TerrainBlock terrainBlock)
    {
        GetOrCreateEntry(creature).TerrainBlockCheck = terrainBlock;
    }

    public void SetTerrainBlockLeave(Creature creature, TerrainBlock terrainBlock)
    {
        GetOrCreateEntry(creature).TerrainBlockLeave = terrainBlock;
    }

    public TerrainBlock GetTerrainBlockTarget(Creature creature)
    {
        AICCreatureStateEntry entry;
        return creature != null && Entries.TryGetValue(creature, out entry) ? entry.TerrainBlockTarget : null;
    }

    public TerrainBlock GetTerrainBlockCheck(Creature creature)
    {
        AICCreatureStateEntry entry;
        return creature != null && Entries.TryGetValue(creature, out entry) ? entry.TerrainBlockCheck : null;
    }

    public TerrainBlock GetTerrainBlockLeave(Creature creature)
    {
        AICCreatureStateEntry entry;
        return creature != null && Entries.TryGetValue(creature, out entry) ? entry.TerrainBlockLeave : null;
    }

    /// <summary>
    /// Creatures by network ID and blocks by their network terrain ID, all lists in the same order.
    /// </summary>
    public SaveAICCreatureStateController Save()
    {
        SaveAICCreatureStateController save = new SaveAICCreatureStateController();
        foreach (KeyValuePair<Creature, AICCreatureStateEntry> pair in Entries)
        {
            save.NTIdentityIDsCreature.Add(pair.Key.NTIdentity.ID);
            save.States.Add(pair.Value.State);
            save.TerrainBlocksTarget.Add(NTIdentityManager.GetTerrainBlockNTID(pair.Value.TerrainBlockTarget));
            save.TerrainBlocksCheck.Add(NTIdentityManager.GetTerrainBlockNTID(pair.Value.TerrainBlockCheck));
            save.TerrainBlocksLeave.Add(NTIdentityManager.GetTerrainBlockNTID(pair.Value.TerrainBlockLeave));
        }

        return save;
    }

    /// <summary>
    /// Creatures that no longer exist are left out.
    /// </summary>
    public void Load(SaveAICCreatureStateController save)
    {
        Entries.Clear();
        for (int i = 0; i < save.NTIdentityIDsCreature.Count; i++)
        {
            Creature creature = NTIdentityManager.GetObjectAs<Creature>(save.NTIdentityIDsCreature[i]);
            if (creature == null)
            {
                continue;
            }

            Entries[creature] = new AICCreatureStateEntry
            {
                State = save.States[i],
                TerrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlocksTarget[i]),
                TerrainBlockCheck = NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlocksCheck[i]),
                TerrainBlockLeave = NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlocksLeave[i])
            };
        }
    }
}
