using System.Collections.Generic;

/// <summary>
/// Collects the creatures whose jobs must end or change after something in the world changed
/// (a bed or floor destroyed, a path blocked, a target gone), so that NpcJobManager can handle
/// them in one batch (ExecuteNpcJobFinishController) and send one message for all.
/// Each creature is queued once, in the most drastic list that applies: falling out of a bed,
/// falling, invalid job, new path. Queued entries stay until Clear.
/// </summary>
public class NpcJobFinishController
{
	public struct NpcJobFinishStruct
	{
		public Creature Creature;

		public JobFinishReason JobFinishReason;

		public NpcJobFinishStruct(Creature creature, JobFinishReason jobFinishReason)
		{
			this.Creature = creature;
			this.JobFinishReason = jobFinishReason;
		}
	}

	// Keyed by the creature's network id, so a creature is queued once per list.
	public Dictionary<int, NpcJobFinishStruct> NpcFallBedStructs = new Dictionary<int, NpcJobFinishStruct>();

	public Dictionary<int, NpcJobFinishStruct> NpcFallingStructs = new Dictionary<int, NpcJobFinishStruct>();

	public Dictionary<int, NpcJobFinishStruct> NpcInvalidStructs = new Dictionary<int, NpcJobFinishStruct>();

	public Dictionary<int, NpcJobFinishStruct> NpcNewPathStructs = new Dictionary<int, NpcJobFinishStruct>();

	public void Clear()
	{
		this.NpcFallBedStructs.Clear();
		this.NpcFallingStructs.Clear();
		this.NpcInvalidStructs.Clear();
		this.NpcNewPathStructs.Clear();
	}

	/// <summary>
	/// The creature's bed is gone: it is put next to it, whatever else was queued for it.
	/// </summary>
	public bool TryAddFallingBed(Creature creature, JobFinishReason jobFinishReason)
	{
		if (creature == null)
		{
			return false;
		}
		int id = creature.NTIdentity.ID;
		if (this.NpcFallBedStructs.ContainsKey(id))
		{
			return false;
		}
		this.NpcFallingStructs.Remove(id);
		this.NpcInvalidStructs.Remove(id);
		this.NpcNewPathStructs.Remove(id);
		this.NpcFallBedStructs.Add(id, new NpcJobFinishStruct(creature, jobFinishReason));
		return true;
	}

	/// <summary>
	/// The ground under the creature is gone: it drops to a block below; an invalid job or a new
	/// path queued before does not matter any more.
	/// </summary>
	public bool TryAddFalling(Creature creature, JobFinishReason jobFinishReason)
	{
		if (creature == null)
		{
			return false;
		}
		int id = creature.NTIdentity.ID;
		if (this.NpcFallBedStructs.ContainsKey(id) || this.NpcFallingStructs.ContainsKey(id))
		{
			return false;
		}
		this.NpcInvalidStructs.Remove(id);
		this.NpcNewPathStructs.Remove(id);
		this.NpcFallingStructs.Add(id, new NpcJobFinishStruct(creature, jobFinishReason));
		return true;
	}

	/// <summary>
	/// The creature's job cannot go on. Falling creatures are already handled; a new path queued
	/// before is dropped, since the job ends anyway. The first reason given is kept.
	/// </summary>
	public bool TryAddInvalid(Creature creature, JobFinishReason jobFinishReason)
	{
		if (creature == null)
		{
			return false;
		}
		int id = creature.NTIdentity.ID;
		if (this.NpcFallBedStructs.ContainsKey(id) || this.NpcFallingStructs.ContainsKey(id) || this.NpcInvalidStructs.ContainsKey(id))
		{
			return false;
		}
		this.NpcNewPathStructs.Remove(id);
		this.NpcInvalidStructs.Add(id, new NpcJobFinishStruct(creature, jobFinishReason));
		return true;
	}

	/// <summary>
	/// The creature keeps its job but needs a new path to its targets; skipped when anything
	/// else is queued for it.
	/// </summary>
	public bool TryAddNewPath(Creature creature)
	{
		if (creature == null)
		{
			return false;
		}
		int id = creature.NTIdentity.ID;
		if (this.NpcFallBedStructs.ContainsKey(id) || this.NpcFallingStructs.ContainsKey(id) || this.NpcInvalidStructs.ContainsKey(id) || this.NpcNewPathStructs.ContainsKey(id))
		{
			return false;
		}
		this.NpcNewPathStructs.Add(id, new NpcJobFinishStruct(creature, null));
		return true;
	}
}
