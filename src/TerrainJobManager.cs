using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The terrain jobs players have marked: animals to hunt, plants to cut and build components to
/// take down, one job per target; the trees to cut and rocks to mine are kept with the job that works them
/// (NpcJobBuildComponentAction), marked and unmarked here. Colonists look their work up here (the hunting searches sort the hunt jobs by
/// distance), the destroy preview asks whether a component may get a job, and jobs whose target
/// is gone are dropped each frame in LateUpdate.
/// </summary>
public static class TerrainJobManager
{
    /// <summary>
    /// The kinds of marks the terrain job tools set (NetworkTerrainJobManager's messages).
    /// </summary>
    public const int KIND_CUT_TREE = 0, KIND_MINE_BLOCKS = 1, KIND_CUT_PLANT = 2, KIND_HUNT_ANIMAL = 3;

    private static Dictionary<Animal, TerrainJobHuntAnimal> terrainJobsHuntAnimal = new Dictionary<Animal, TerrainJobHuntAnimal>();
    private static Dictionary<BuildComponentBase, TerrainJobDestroyBuildComponent> terrainJobsDestroyBuildComponent = new Dictionary<BuildComponentBase, TerrainJobDestroyBuildComponent>();

    /// <summary>
    /// Scratch list for LateUpdate, so jobs are not removed while their dictionary is walked.
    /// </summary>
    private static List<TerrainJobBase> terrainJobsToRemove = new List<TerrainJobBase>();

    #region HuntAnimal
    /// <summary>
    /// The animal's hunt job, made and registered when it has none (its owner's identity is given
    /// by the caller, NTTerrainJobs).
    /// </summary>
    public static TerrainJobHuntAnimal GetTerrainJobHuntAnimal(Animal animal)
    {
        TerrainJobHuntAnimal terrainJobHuntAnimal = CheckIfTerrainJobsHuntAnimalAlreadyExists(animal);
        if (terrainJobHuntAnimal == null)
        {
            terrainJobHuntAnimal = new TerrainJobHuntAnimal { Animal = animal };
            terrainJobsHuntAnimal.Add(animal, terrainJobHuntAnimal);
        }
        return terrainJobHuntAnimal;
    }

    public static TerrainJobHuntAnimal CheckIfTerrainJobsHuntAnimalAlreadyExists(Animal animal)
    {
        TerrainJobHuntAnimal terrainJobHuntAnimal;
        if (animal == null || !terrainJobsHuntAnimal.TryGetValue(animal, out terrainJobHuntAnimal))
        {
            return null;
        }
        return terrainJobHuntAnimal;
    }

    /// <summary>
    /// The hunt jobs of ownerID whose animal is alive, nearest to terrainBlock first (by squared
    /// distance of the block indices). A new list each call.
    /// </summary>
    public static List<TerrainJobHuntAnimal> GetSortedTerrainJobsHuntAnimalList(TerrainBlock terrainBlock, int ownerID)
    {
        List<TerrainJobHuntAnimal> result = new List<TerrainJobHuntAnimal>();
        Dictionary<TerrainJobHuntAnimal, float> distances = new Dictionary<TerrainJobHuntAnimal, float>();
        foreach (KeyValuePair<Animal, TerrainJobHuntAnimal> kvp in terrainJobsHuntAnimal)
        {
            TerrainJobHuntAnimal job = kvp.Value;
            if (job.NTIdentity.OwnerID != ownerID || IsAnimalGone(job.Animal))
            {
                continue;
            }
            TerrainBlock terrainBlockAnimal = job.Animal.AnimalStatusController.GetTerrainBlockOfStatusController();
            float distance = float.MaxValue;
            if (terrainBlock != null && terrainBlockAnimal != null)
            {
                distance = Vector3.SqrMagnitude(terrainBlockAnimal.TerrainBlockIndex - terrainBlock.TerrainBlockIndex);
            }
            distances.Add(job, distance);
            result.Add(job);
        }
        result.Sort((a, b) => distances[a].CompareTo(distances[b]));
        return result;
    }

    /// <summary>
    /// A killed animal needs no hunting any more: its job is dropped and the colonist working on
    /// it is stopped.
    /// </summary>
    public static void TryDestroyTerrainJobHuntFromKill(Animal animal)
    {
        TerrainJobHuntAnimal terrainJobHuntAnimal = CheckIfTerrainJobsHuntAnimalAlreadyExists(animal);
        if (terrainJobHuntAnimal == null)
        {
            return;
        }
        RemoveTerrainJob(terrainJobHuntAnimal);
    }

    private static bool IsAnimalGone(Animal animal)
    {
        return animal == null || animal.AnimalStatusController == null || StatusController.IsSCDestroyed(animal.AnimalStatusController) || animal.AnimalStatusController.IsDead();
    }

    /// <summary>
    /// The main player marks the animals to be hunted; with removal (X held) it takes back its
    /// marks and the hunters stop.
    /// </summary>
    public static void NTSendTerrainJobHuntAnimalClient(List<TerrainJobHuntAnimalInfoSingle> infos, bool isRemove)
    {
        NTSendTerrainJobsClient(KIND_HUNT_ANIMAL, infos.ConvertAll(info => NTIdentityManager.GetIDOfObject(info.Animal)), isRemove);
    }
    #endregion HuntAnimal

    #region CutTree, MineBlocks, CutPlant
    /// <summary>
    /// Plants marked to be cut, with their job (the planters' direct harvest,
    /// NpcJobTerrainPlantHarvest.SearchNpcJobDirectJob).
    /// </summary>
    public static readonly Dictionary<TerrainPlant, TerrainJobCutPlant> TerrainJobsCutPlant = new Dictionary<TerrainPlant, TerrainJobCutPlant>();

    /// <summary>
    /// The main player marks the trees on the blocks to be cut (the job the foresters search,
    /// NpcJobBuildComponentAction.TerrainJobsCutTree); with removal it takes back its marks and
    /// the colonist cutting stops.
    /// </summary>
    public static void NTSendTerrainJobCutTreeClient(List<TerrainJobCutTreeInfoSingle> infos, bool isRemove)
    {
        NTSendTerrainJobsClient(KIND_CUT_TREE, infos.ConvertAll(info => NTIdentityManager.GetIDOfObject(MainManager.TerrainBlockInfoDataBase.GetEntryAsType<TerrainTree>(info.TerrainBlock))), isRemove);
    }

    /// <summary>
    /// The main player marks the rocks on the blocks to be mined (the job the miners search,
    /// NpcJobBuildComponentAction.TerrainJobsMineBlock); with removal it takes back its marks.
    /// </summary>
    public static void NTSendTerrainJobMineBlocksClient(List<TerrainJobMineBlockInfoSingle> infos, bool isRemove)
    {
        NTSendTerrainJobsClient(KIND_MINE_BLOCKS, infos.ConvertAll(info => NTIdentityManager.GetTerrainBlockNTID(info.TerrainBlock)), isRemove);
    }

    /// <summary>
    /// The main player marks the plants on the blocks to be cut; with removal it takes back its
    /// marks.
    /// </summary>
    public static void NTSendTerrainJobCutPlantClient(List<TerrainJobCutPlantInfoSingle> infos, bool isRemove)
    {
        NTSendTerrainJobsClient(KIND_CUT_PLANT, infos.ConvertAll(info => NTIdentityManager.GetTerrainBlockNTID(info.TerrainBlock)), isRemove);
    }

    /// <summary>
    /// The plant's cut job, made and registered when it has none.
    /// </summary>
    public static TerrainJobCutPlant GetTerrainJobCutPlant(TerrainPlant terrainPlant)
    {
        TerrainJobCutPlant terrainJob;
        if (!TerrainJobsCutPlant.TryGetValue(terrainPlant, out terrainJob))
        {
            terrainJob = new TerrainJobCutPlant { TerrainPlant = terrainPlant };
            TerrainJobsCutPlant[terrainPlant] = terrainJob;
        }
        return terrainJob;
    }

    /// <summary>
    /// The main player's marks of the targets with the ids (trees and animals by their own id,
    /// rocks and plants by their block's): the server applies them at once, a client sends them to
    /// the server as its order.
    /// </summary>
    private static void NTSendTerrainJobsClient(int kind, List<int> ids, bool isRemove)
    {
        ids.RemoveAll(id => id < 0);
        if (NTSettings.IsServer())
        {
            NTTerrainJobsServer(kind, NTSettings.MAIN_OWNER_ID, ids.ToArray(), isRemove);
            return;
        }
        MainManager.NetworkMainManager.NetworkTerrainJobManager.SendTerrainJobsClient(kind, ids.ToArray(), isRemove);
    }

    /// <summary>
    /// Server: applies ownerID's marks and sends those made or taken back to the clients.
    /// </summary>
    public static void NTTerrainJobsServer(int kind, int ownerID, int[] ids, bool isRemove)
    {
        List<int> jobIDs = new List<int>();
        int[] idsDone = NTTerrainJobs(kind, ownerID, ids, null, isRemove, jobIDs);
        if (idsDone.Length > 0)
        {
            MainManager.NetworkMainManager.NetworkTerrainJobManager.SendTerrainJobsServer(kind, ownerID, idsDone, jobIDs.ToArray(), isRemove);
        }
    }

    /// <summary>
    /// ownerID's marks of the kind on the targets with the ids: a target without a job gets one
    /// (getJob registers it) of ownerID, on a client under the server's id of jobIDs; with removal
    /// ownerID's job of a marked target is dropped. Gives the ids of the targets changed, the new
    /// jobs' ids in jobIDsDone.
    /// </summary>
    public static int[] NTTerrainJobs(int kind, int ownerID, int[] ids, int[] jobIDs, bool isRemove, List<int> jobIDsDone)
    {
        switch (kind)
        {
            case KIND_CUT_TREE:
                return NTTerrainJobs(ownerID, ids, jobIDs, isRemove, jobIDsDone, NpcJobBuildComponentAction.TerrainJobsCutTree,
                    NTIdentityManager.GetObjectAs<TerrainTree>, NpcJobBuildComponentAction.GetTerrainJobCutTree);
            case KIND_MINE_BLOCKS:
                return NTTerrainJobs(ownerID, ids, jobIDs, isRemove, jobIDsDone, NpcJobBuildComponentAction.TerrainJobsMineBlock,
                    id => MainManager.TerrainBlockInfoDataBase.GetEntryAsType<TerrainRock>(NTIdentityManager.GetObjectAs<TerrainBlock>(id)), NpcJobBuildComponentAction.GetTerrainJobMineBlock);
            case KIND_CUT_PLANT:
                return NTTerrainJobs(ownerID, ids, jobIDs, isRemove, jobIDsDone, TerrainJobsCutPlant, id =>
                {
                    TerrainBlock terrainBlock = NTIdentityManager.GetObjectAs<TerrainBlock>(id);
                    return terrainBlock.TerrainChunk3Y == null ? null : terrainBlock.TerrainChunk3Y.GetTerrainPlantAtTerrainBlock(terrainBlock);
                }, GetTerrainJobCutPlant);
            default:
                return NTTerrainJobs(ownerID, ids, jobIDs, isRemove, jobIDsDone, terrainJobsHuntAnimal, NTIdentityManager.GetObjectAs<Animal>, GetTerrainJobHuntAnimal);
        }
    }

    private static int[] NTTerrainJobs<TTarget, TJob>(int ownerID, int[] ids, int[] jobIDs, bool isRemove, List<int> jobIDsDone, Dictionary<TTarget, TJob> jobs,
        System.Func<int, TTarget> getTarget, System.Func<TTarget, TJob> getJob) where TTarget : Object where TJob : TerrainJobBase
    {
        List<int> idsDone = new List<int>();
        for (int i = 0; i < ids.Length; i++)
        {
            TTarget target = getTarget(ids[i]);
            if (target == null)
            {
                continue;
            }
            TJob job;
            bool isMarked = jobs.TryGetValue(target, out job);
            if (!isRemove && !isMarked)
            {
                job = getJob(target);
                int jobID = jobIDs == null ? -1 : jobIDs[i];
                NTIdentityManager.CreateNTId_SC(ref job.NTIdentity, job, ownerID, ref jobID);
                Log.Writeln(Log.INFO, typeof(TJob).Name + " " + jobID + " of owner " + ownerID + " marks " + ids[i]);
                if (jobIDsDone != null)
                {
                    jobIDsDone.Add(jobID);
                }
            }
            else if (isRemove && isMarked && job.NTIdentity.OwnerID == ownerID)
            {
                jobs.Remove(target);
                RemoveTerrainJob(job);
            }
            else
            {
                continue;
            }
            idsDone.Add(ids[i]);
        }
        return idsDone.ToArray();
    }
    #endregion CutTree, MineBlocks, CutPlant

    #region DestroyBuildComponent
    public static TerrainJobDestroyBuildComponent CheckIfTerrainJobDestroyBuildComponentAlreadyExists(BuildComponentBase buildComponentBase)
    {
        TerrainJobDestroyBuildComponent job;
        if (buildComponentBase == null || !terrainJobsDestroyBuildComponent.TryGetValue(buildComponentBase, out job))
        {
            return null;
        }
        return job;
    }

    /// <summary>
    /// A reactor part whose core is running is too hot to take down.
    /// </summary>
    public static bool IsBuildComponentTooHotToForDestroyJob(BuildComponent buildComponent)
    {
        BuildComponentReactorComponent reactorComponent = buildComponent as BuildComponentReactorComponent;
        return reactorComponent != null && reactorComponent.ReactorCore.IsOn;
    }

    /// <summary>
    /// The owner forbade colonists to touch the component.
    /// </summary>
    public static bool IsBuildComponentDestroyForbidden(BuildComponent buildComponent)
    {
        return buildComponent != null && buildComponent.BCM.IsForbid();
    }

    /// <summary>
    /// A colonist is using the component right now.
    /// </summary>
    public static bool IsBuildComponentDestroyJobBlocked(BuildComponent buildComponent)
    {
        return buildComponent != null && buildComponent.BCM.IsInUseColonist;
    }

    /// <summary>
    /// The main player marks the components to be taken down: the server marks them at once, a
    /// client sends them to the server as its order.
    /// </summary>
    public static void NTSendTerrainJobDestroyBuildComponentCreateClient(List<BuildComponentBase> buildComponents)
    {
        if (NTSettings.IsServer())
        {
            NTTerrainJobDestroyBuildComponentCreateServer(buildComponents, NTSettings.MAIN_OWNER_ID);
            return;
        }
        MainManager.NetworkMainManager.NetworkTerrainJobManager.SendTerrainJobDestroyBuildComponentClient(buildComponents, false);
    }

    /// <summary>
    /// Server: ownerID marks the components to be taken down. Components that already have a
    /// job, that the player may not destroy, or that are too hot, forbidden or in use are skipped.
    /// A blueprint goes at once (the items delivered to it are given back).
    /// </summary>
    public static void NTTerrainJobDestroyBuildComponentCreateServer(List<BuildComponentBase> buildComponents, int ownerID)
    {
        foreach (BuildComponentBase buildComponentBase in buildComponents)
        {
            if (buildComponentBase == null || CheckIfTerrainJobDestroyBuildComponentAlreadyExists(buildComponentBase) != null)
            {
                continue;
            }
            if (!AIPlayerManager.IsBuildComponentDestroyAllowed(buildComponentBase.NTIdentity.OwnerID, ownerID))
            {
                continue;
            }
            if (buildComponentBase is BuildComponentPre)
            {
                BuildStructureManager.DestroyBuildComponentPreServer((BuildComponentPre)buildComponentBase);
                continue;
            }
            BuildComponent buildComponent = buildComponentBase as BuildComponent;
            if (IsBuildComponentTooHotToForDestroyJob(buildComponent) || IsBuildComponentDestroyForbidden(buildComponent) || IsBuildComponentDestroyJobBlocked(buildComponent))
            {
                continue;
            }
            TerrainJobDestroyBuildComponent job = new TerrainJobDestroyBuildComponent { BuildComponent = buildComponentBase };
            job.NTIdentity = NTIdentityManager.CreateNEWNTIdentity(job, ownerID);
            terrainJobsDestroyBuildComponent.Add(buildComponentBase, job);
            Log.Writeln(Log.INFO, "TerrainJobDestroyBuildComponent " + job.NTIdentity.ID + " of owner " + ownerID + " marks " + buildComponentBase.NTIdentity.ID);
        }
    }

    /// <summary>
    /// The main player takes back its destroy marks on the components: the server at once, a client
    /// by its order to the server.
    /// </summary>
    public static void NTSendTerrainJobDestroyBuildComponentRemoveClient(List<BuildComponentBase> buildComponents)
    {
        if (NTSettings.IsServer())
        {
            NTTerrainJobDestroyBuildComponentRemoveServer(buildComponents, NTSettings.MAIN_OWNER_ID);
            return;
        }
        MainManager.NetworkMainManager.NetworkTerrainJobManager.SendTerrainJobDestroyBuildComponentClient(buildComponents, true);
    }

    /// <summary>
    /// Server: ownerID takes back its destroy marks on the components; colonists working on them
    /// stop.
    /// </summary>
    public static void NTTerrainJobDestroyBuildComponentRemoveServer(List<BuildComponentBase> buildComponents, int ownerID)
    {
        foreach (BuildComponentBase buildComponentBase in buildComponents)
        {
            TerrainJobDestroyBuildComponent job = CheckIfTerrainJobDestroyBuildComponentAlreadyExists(buildComponentBase);
            if (job == null || job.NTIdentity.OwnerID != ownerID)
            {
                continue;
            }
            RemoveTerrainJob(job);
        }
    }
    #endregion DestroyBuildComponent

    #region General
    /// <summary>
    /// Drops the job from its list, frees its identity and stops the colonist working on it.
    /// </summary>
    private static void RemoveTerrainJob(TerrainJobBase terrainJob)
    {
        TerrainJobHuntAnimal hunt = terrainJob as TerrainJobHuntAnimal;
        if (hunt != null && hunt.Animal != null)
        {
            terrainJobsHuntAnimal.Remove(hunt.Animal);
        }
        TerrainJobDestroyBuildComponent destroy = terrainJob as TerrainJobDestroyBuildComponent;
        if (destroy != null && destroy.BuildComponent != null)
        {
            terrainJobsDestroyBuildComponent.Remove(destroy.BuildComponent);
        }
        TerrainJobCutPlant cutPlant = terrainJob as TerrainJobCutPlant;
        if (cutPlant != null)
        {
            TerrainJobsCutPlant.Remove(cutPlant.TerrainPlant);
        }

        if (terrainJob.GetLockObject() != null)
        {
            NpcJobManager.NpcJobFinishControllerServer.Clear();
            NpcJobManager.GetAllNpcsAffectedByTerrainJob(terrainJob, NpcJobManager.NpcJobFinishControllerServer);
            NpcJobManager.ExecuteNpcJobFinishControllerServer();
        }
        terrainJob.SetLockedNT(null, false, -1);
        NTIdentityManager.DestroyNTIdentity(terrainJob.NTIdentity.ID);
    }

    /// <summary>
    /// Once per frame: jobs whose animal died or whose component or plant is destroyed are dropped.
    /// </summary>
    public static void LateUpdate()
    {
        terrainJobsToRemove.Clear();
        foreach (KeyValuePair<Animal, TerrainJobHuntAnimal> kvp in terrainJobsHuntAnimal)
        {
            if (IsAnimalGone(kvp.Value.Animal))
            {
                terrainJobsToRemove.Add(kvp.Value);
            }
        }
        foreach (KeyValuePair<BuildComponentBase, TerrainJobDestroyBuildComponent> kvp in terrainJobsDestroyBuildComponent)
        {
            if (kvp.Key == null)
            {
                terrainJobsToRemove.Add(kvp.Value);
            }
        }
        foreach (KeyValuePair<TerrainPlant, TerrainJobCutPlant> kvp in TerrainJobsCutPlant)
        {
            if (kvp.Key == null)
            {
                terrainJobsToRemove.Add(kvp.Value);
            }
        }
        foreach (TerrainJobBase terrainJob in terrainJobsToRemove)
        {
            RemoveTerrainJob(terrainJob);
        }
        terrainJobsToRemove.Clear();
    }

    /// <summary>
    /// Before a change to another world: all jobs go (their identities go with the world).
    /// </summary>
    public static IEnumerator DestroyAll()
    {
        terrainJobsHuntAnimal.Clear();
        terrainJobsDestroyBuildComponent.Clear();
        NpcJobBuildComponentAction.TerrainJobsCutTree.Clear();
        NpcJobBuildComponentAction.TerrainJobsMineBlock.Clear();
        TerrainJobsCutPlant.Clear();
        terrainJobsToRemove.Clear();
        yield return null;
    }
    #endregion General
}
