using System.Collections.Generic;

/// <summary>
/// Base of every AI controller (npc groups, attack groups, break-downs, animal herds and nests). It
/// carries the controller ID that AINpcManager and AIAnimalManager look controllers up by, and the
/// hooks the creature jobs and the combat code call on a creature's controller without knowing its
/// kind. Each kind decides how it searches jobs for its members, what removing a member means and
/// when it is used up.
/// </summary>
public abstract class AIControllerBase
{
    /// <summary>
    /// Shared buffer handed out by GetCreatureInitIDList. Every override must clear it before
    /// filling it, and callers must copy it if they keep it.
    /// </summary>
    protected static List<int> creatureSpawnIdsDontForgetClearAtBegin = new List<int>();

    /// <summary>
    /// -1 until InitID or Load gives the controller its ID.
    /// </summary>
    public int ID = -1;

    /// <summary>
    /// Set by Destroy; a destroyed controller no longer hands out jobs.
    /// </summary>
    public bool IsDestroyedDone
    {
        get; private set;
    }

    public long TimeStampDestroyed = -1;

    /// <summary>
    /// The ID comes from AIMainManager.GetNextAICONTROLLERID on the server, or from the spawn
    /// packet on clients, so it is the same on every peer.
    /// </summary>
    public void InitID(int id)
    {
        this.ID = id;
    }

    public void Load(SaveAIControllerBase save)
    {
        this.ID = save.ID;
        this.IsDestroyedDone = save.IsDestroyedDone;
        this.TimeStampDestroyed = save.TimeStampDestroyed;
    }

    public void Save(SaveAIControllerBase save)
    {
        save.ID = this.ID;
        save.IsDestroyedDone = this.IsDestroyedDone;
        save.TimeStampDestroyed = this.TimeStampDestroyed;
    }

    /// <summary>
    /// Called by the job controllers when a member of this controller has no job left.
    /// </summary>
    public abstract void SeachNewJobForServer(object referencedObject);

    /// <summary>
    /// A member died, was sold or despawned and has to leave the controller.
    /// </summary>
    public abstract void RemoveSomething(object removeObject, long timeStamp);

    /// <summary>
    /// True once the controller has nothing left to control, so AINpcManager may destroy it.
    /// </summary>
    public abstract bool IsDestoyed();

    /// <summary>
    /// Network IDs of the creatures the clients have to initialise after a spawn packet.
    /// </summary>
    public abstract List<int> GetCreatureInitIDList();

    /// <summary>
    /// Links a freshly spawned creature to this controller. Kinds that keep a member list add it
    /// there as well.
    /// </summary>
    public virtual void AddMember(object referencedObject)
    {
        if (referencedObject is Creature creature)
        {
            creature.AIController = this;
        }
    }

    /// <summary>
    /// Marks the controller as gone. The creatures are released by the managers that own the lists.
    /// </summary>
    public virtual void Destroy(long timeStamp)
    {
        this.IsDestroyedDone = true;
        this.TimeStampDestroyed = timeStamp;
    }

    /// <summary>
    /// Npc group create info of the controller; only npc groups are made from one, so the others
    /// have none.
    /// </summary>
    public virtual AINpcGroupCreateInfo GetAIGroupCreateInfo()
    {
        return null;
    }

    /// <summary>
    /// Owner ID of the player this controller is aimed at, -1 when it is aimed at nobody.
    /// </summary>
    public virtual int GetAIPlayerIDTarget()
    {
        return -1;
    }

    /// <summary>
    /// Level shown next to names (nests, herds); -1 means the controller has no level.
    /// </summary>
    public virtual int GetLevel()
    {
        return -1;
    }

    /// <summary>
    /// Text for the kind of group a creature belongs to, shown in the creature overview.
    /// </summary>
    public virtual string GetTypeName(Creature creature)
    {
        return LanguageManager.GetEntry("ui_ingame_aicontroller_type_" + GetType().Name.ToLower());
    }

    /// <summary>
    /// True once every member has been initialised on the server.
    /// </summary>
    public virtual bool IsNTInitServer()
    {
        return true;
    }

    /// <summary>
    /// A member reached its hatch point and goes back underground: it leaves the world.
    /// Returns true when the creature was taken care of.
    /// </summary>
    public virtual bool OnUnHatchServerZ(object removeObject)
    {
        if (!(removeObject is Creature creature))
        {
            return false;
        }

        AINpcManager.NT_AIDespawnCreatureServer(creature, AINpcManager.DESPAWN_TYPE.NULL);
        return true;
    }

    /// <summary>
    /// A member reached the map border: it is despawned as having left the map.
    /// </summary>
    public virtual bool OnLeaveMapServerZ(object removeObject)
    {
        if (!(removeObject is Creature creature))
        {
            return false;
        }

        AINpcManager.NT_AIDespawnCreatureServer(creature, AINpcManager.DESPAWN_TYPE.LEAVED_MAP);
        return true;
    }

    /// <summary>
    /// A plant was destroyed by a member. Only kinds that guard plants react; the others let the
    /// member look for its next job.
    /// </summary>
    public virtual void OnDestroyPlantAction(TerrainPlant terrainPlant, object damageDealer, long timeStamp)
    {
        if (damageDealer != null && NTSettings.IsServer())
        {
            SeachNewJobForServer(damageDealer);
        }
    }

    /// <summary>
    /// Someone started looting a build component of this controller. The base remembers who and
    /// when; kinds that guard their components send members after the looter.
    /// </summary>
    public virtual void OnStartLootServer(object damageDealer, long timeStamp)
    {
        this.LastLooter = damageDealer;
        this.TimeStampLastLootStart = timeStamp;
    }

    /// <summary>
    /// Who started looting last (see OnStartLootServer) and when; -1 when nobody did.
    /// </summary>
    public object LastLooter;

    public long TimeStampLastLootStart = -1;

    /// <summary>
    /// Damage a member took; only kinds with an event trigger book it.
    /// </summary>
    public virtual void AddDamageDealerInfoCreatue(object attackObject, int aiPlayerIDDamageDealer, float damage)
    {
        Log.Writeln(Log.INFO, "AIController " + ID + " took " + damage + " damage from player " + aiPlayerIDDamageDealer);
    }

    /// <summary>
    /// A member was killed; only kinds with an event trigger book it.
    /// </summary>
    public virtual void AddKillInfoCreatue(object attackObject, int aiPlayerIDDamageDealer)
    {
        Log.Writeln(Log.INFO, "AIController " + ID + " lost a member to player " + aiPlayerIDDamageDealer);
    }
}
