/*
 * Runs the animal's job logic. On the client it only advances the current job. On the server it
 * runs the job, asks the AI for a new one when idle, and otherwise, on a cooldown, tries a
 * go-to-terrain-block job. If even that fails, it moves the animal's current terrain block to a
 * nearby navigable one.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalJobController : CreatureJobController
{
    /// <summary>
    /// Gates SearchUpdate, so the fallback search runs only when this timer's check passes.
    /// </summary>
    public SyncTimerCoolDown syncTimerInvalidWait = new SyncTimerCoolDown(3f);

    public Animal Animal { get; private set; }

    public override void Init(Creature creature)
    {
        base.Init(creature);

        this.Animal = (Animal)creature;
    }

    public void UpdateNpcJobControllerClient()
    {
        if (CurrentJob != null)
        {
            CurrentJob.UpdateJobClient();
        }
    }

    public void UpdateNpcJobControllerServer()
    {
        // Dead is checked again after the job update, with destroyed added, because running the
        // job can change either state.
        if (Animal.AnimalStatusController.IsDead()) return;

        if (CurrentJob != null)
        {
            CurrentJob.UpdateJobServer();
        }

        if (Animal.AnimalStatusController.IsDead() || Animal.AnimalStatusController.IsDestroyedd()) return;

        // When the animal is idle and has an AI, the AI search runs every frame without the
        // cooldown, and the method returns here.
        if(CurrentJob == null && Animal.AIController != null)
        {
            Animal.AIController.SeachNewJobForServer(Animal);
            return;
        }

        syncTimerInvalidWait.Update(true);
        if (syncTimerInvalidWait.Check() == false) return;

        SearchUpdate();
    }

    public void SearchUpdate()
    {
        if (CurrentJob == null && Animal.AIController != null)
        {
            Animal.AIController.SeachNewJobForServer(Animal);
        }

        if (CurrentJob == null)
        {
            // Fallback when the AI gave no job or none exists: the job info is built from the
            // animal's normal command type and, if valid, sent through the network job manager.
            CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType = AIF.GetCreatureNormalCommandType(Animal);
            JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoAnimal(Animal, commandType, 0, CreatureJobGoToTerrainBlock.WAITTIME_DONOTHING, new Vector2Int(8, 12));
            if (jobSelectInfo.IsValid)
            {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
            }
        }

        if (CurrentJob == null)
        {
            Log.Writeln(Log.WARN, "Npc cannot create any path! : " + Animal.CreatureControlInfo.FirstName);

            // With still no job, the timer is reset, and the first terrain block in a cubic volume
            // of size 3 around the current block that has a nav level becomes the current block.
            syncTimerInvalidWait.SetMin();

            List<TerrainBlock> terrainBlocks = TF.GetTerrainBlocksInCubicVolume(Animal.AnimalMoveController.GetCurrentTerrainBlock(), 3);
            foreach (TerrainBlock terrainBlock in terrainBlocks)
            {
                if (terrainBlock.TerrainNavLevel != null)
                {
                    Animal.AnimalMoveController.SetTerrainBlockCurrent(terrainBlock);

                    break;
                }
            }
        }
    }
}
