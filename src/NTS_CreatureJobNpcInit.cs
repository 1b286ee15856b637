/*
 * Builds the message that starts a job path for one creature, addressed by its network identity
 * ID. Each factory stamps a time, the index of the creature's last job finish reason, a
 * move-controller snapshot and a path-navigator init. The variants differ in three ways: whether
 * the time is the current game time or a caller-given timestamp; whether the path comes prebuilt,
 * goes to one target or goes to a list; and whether the creature jumps straight onto the target
 * block.
 */
using UnityEngine;
using System.Collections.Generic;

public struct NTS_CreatureJobNpcInit
{
    public int NTIdentityID;    // the one who should get this update
    /// <summary>
    /// ConvertFromInstantWay and ConvertFromInstantForced take this from their timeStamp argument;
    /// the other factories read NTTimeManager.NTTimeGame at build time.
    /// </summary>
    public long NTTimeInit;
    /// <summary>
    /// Holds the index returned by JobBase.GetIndexOfJobFinishReason, not the reason itself.
    /// </summary>
    public byte LastFinishReason;
    public NTS_MoveControllerInit NTS_MoveControllerInit;
    public NTS_PathNavigatorInit NTS_PathNavigatorInit;

    /// <summary>
    /// Takes a path-navigator init the caller has already built, so no path is derived from the
    /// move controller here.
    /// </summary>
    public static NTS_CreatureJobNpcInit ConvertFrom(Creature creature, NTS_PathNavigatorInit ntsPath)
    {
        return new NTS_CreatureJobNpcInit()
        {
            NTIdentityID = creature.NTIdentity.ID,
            NTTimeInit = NTTimeManager.NTTimeGame,
            LastFinishReason = JobBase.GetIndexOfJobFinishReason(Creature.TryGetCreatureJobController(creature).LastJobFinishReason),
            NTS_MoveControllerInit = NTS_MoveControllerInit.ConvertFrom(Creature.TryGetMoveControllerOfCreature(creature)),
            NTS_PathNavigatorInit = ntsPath,

        };
    }

    /// <summary>
    /// The path runs from the move controller's current terrain block to the target. endRotation
    /// defaults to -1 and is forwarded unchanged to NTS_PathNavigatorInit.ConvertFrom.
    /// </summary>
    public static NTS_CreatureJobNpcInit ConvertFrom(Creature creature, TerrainBlock terrainBlockTarget, float endRotation = -1)
    {
        return new NTS_CreatureJobNpcInit()
        {
            NTIdentityID = creature.NTIdentity.ID,
            NTTimeInit = NTTimeManager.NTTimeGame,
            LastFinishReason = JobBase.GetIndexOfJobFinishReason(Creature.TryGetCreatureJobController(creature).LastJobFinishReason),
            NTS_MoveControllerInit = NTS_MoveControllerInit.ConvertFrom(Creature.TryGetMoveControllerOfCreature(creature)),
            NTS_PathNavigatorInit = NTS_PathNavigatorInit.ConvertFrom(Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock(), terrainBlockTarget, endRotation),

        };
    }

    /// <summary>
    /// Same as the single-target ConvertFrom, except that NTTimeInit comes from timeStamp instead
    /// of the current game time.
    /// </summary>
    public static NTS_CreatureJobNpcInit ConvertFromInstantWay(Creature creature, TerrainBlock terrainBlockTarget, long timeStamp, float endRotation = -1)
    {
        return new NTS_CreatureJobNpcInit()
        {
            NTIdentityID = creature.NTIdentity.ID,
            NTTimeInit = timeStamp,
            LastFinishReason = JobBase.GetIndexOfJobFinishReason(Creature.TryGetCreatureJobController(creature).LastJobFinishReason),
            NTS_MoveControllerInit = NTS_MoveControllerInit.ConvertFrom(Creature.TryGetMoveControllerOfCreature(creature)),
            NTS_PathNavigatorInit = NTS_PathNavigatorInit.ConvertFrom(Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock(), terrainBlockTarget, endRotation),

        };
    }

    /// <summary>
    /// The move snapshot holds the target block's ID and its top-middle position instead of the
    /// creature's current state. The path both starts and ends on the target, describing a jump
    /// rather than a walk.
    /// </summary>
    public static NTS_CreatureJobNpcInit ConvertFromInstantForced(Creature creature, TerrainBlock terrainBlockTarget, long timeStamp, float endRotation = -1)
    {
        return new NTS_CreatureJobNpcInit()
        {
            NTIdentityID = creature.NTIdentity.ID,
            NTTimeInit = timeStamp,
            LastFinishReason = JobBase.GetIndexOfJobFinishReason(Creature.TryGetCreatureJobController(creature).LastJobFinishReason),
            NTS_MoveControllerInit = NTS_MoveControllerInit.ConvertFromInstantForced(terrainBlockTarget),
            NTS_PathNavigatorInit = NTS_PathNavigatorInit.ConvertFrom(terrainBlockTarget, terrainBlockTarget, endRotation),     // no special path needed if we jump - to the same TB or not.

        };
    }

    /// <summary>
    /// NPC has his current position in MoveController, which should not have to be alligned, since path refactoring is an instant change it seems.
    /// -> it worked for multiple targets instantly, lets try instant to use path to push the client
    /// 
    /// The points before will have their timeStamps updated and thereby very likely removed.
    /// </summary>
    public static NTS_CreatureJobNpcInit ConvertFrom(Creature creature, List<TerrainBlock> terrainBlocksTarget, float endRotation = -1)
    {
        // The path is built from the current terrain block and the whole target list, and
        // endRotation is forwarded as in the single-target overload.
        return new NTS_CreatureJobNpcInit()
        {
            NTIdentityID = creature.NTIdentity.ID,
            NTTimeInit = NTTimeManager.NTTimeGame,
            LastFinishReason = JobBase.GetIndexOfJobFinishReason(Creature.TryGetCreatureJobController(creature).LastJobFinishReason),
            NTS_MoveControllerInit = NTS_MoveControllerInit.ConvertFrom(Creature.TryGetMoveControllerOfCreature(creature)),
            NTS_PathNavigatorInit = NTS_PathNavigatorInit.ConvertFrom(Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock(), terrainBlocksTarget, endRotation),

        };
    }
}
