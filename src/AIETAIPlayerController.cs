#if UNITY_EDITOR
using UnityEditor;
#endif

using System;
using UnityEngine;
using System.Collections.Generic;

public class AIETAIPlayerController
{
    public AIPlayer AIPlayer;

    public AIETEventScheduleController AIETEventScheduleController = new AIETEventScheduleController();

    public List<AIETUpcomingEventInfo> AIETUpcomingEventInfos = new List<AIETUpcomingEventInfo>();

    public AIETShortCircuitController AIETShortCircuitController = new AIETShortCircuitController();

    public AIETTreeRemoveController AIETTreeRemoveController = new AIETTreeRemoveController();

    private NTTimerCoolDown ntTimerCheck = new NTTimerCoolDown(1000);

    private int MaxDemoNPCs = 3;

    public AIETAIPlayerController()
    {

    }

    public static EVENT_TYPE GetEventTypeOfKey(string key)
    {
        try
        {
            return (EVENT_TYPE)Enum.Parse(typeof(EVENT_TYPE), key.ToUpper());
        }
        catch
        {
            return EVENT_TYPE.NULL;
        }
    }

    public void Init(AIPlayer aiPlayer)
    {
        AIPlayer = aiPlayer;

        AIETEventScheduleController.Init();

        TryAddNewUpcomingEvent(EVENT_TYPE.COLONIST_REQUEST, EXECUTE_RETURN.VALID);

        TryAddNewUpcomingEvent(EVENT_TYPE.ENEMY_ATTACK, EXECUTE_RETURN.VALID);

        AddUpcomingEvent(EVENT_TYPE.WANDERER, NTTimeManager.NTTimeGame, TRandom.Range(AIDifficultyManager.SPAWNTIME_FIRST_DEFAULTEVENT), 32);

        AddUpcomingEvent(EVENT_TYPE.TRADER, NTTimeManager.NTTimeGame, TRandom.Range(AIDifficultyManager.SPAWNRATE_TRADEREVENT_FIRST), 44);
    }

    public void Load(SaveAIETAIPlayerController save)
    {
        AIPlayer = AIPlayerManager.GetAIPlayer(NTSettings.GetLoadMappedOwnerID(save.OwnerID));

        AIETEventScheduleController.Load(save.SaveAIETEventScheduleController);

        foreach (SaveAIETUpcomingEventInfo saveAIETUpcomingEventInfo in save.SaveAIETUpcomingEventInfos)
        {
            AIETUpcomingEventInfo aietUpcomingEventInfo = new AIETUpcomingEventInfo();
            aietUpcomingEventInfo.Load(saveAIETUpcomingEventInfo);

            AIETUpcomingEventInfos.Add(aietUpcomingEventInfo);
        }

        AIETShortCircuitController.Load(save.SaveAIETShortCircuitController);

        AIETTreeRemoveController.Load(save.SaveAIETTreeRemoveController);

        bool IsTraderEventUpcoming = false;
        //Try to recover lost trader in case the AIE was new added. 
        foreach(var updcomingEvent in AIETUpcomingEventInfos)
        {
            if(updcomingEvent.EventType == EVENT_TYPE.TRADER)
            {
                ItemAIEvent itemAIEvent = AIEventManager.GetItemAIEventByID(updcomingEvent.ItemAIEventID);
                if(itemAIEvent != null && !itemAIEvent.AIEventTriggerInfo.IsNotUpdatingSchedule)
                {
                    IsTraderEventUpcoming = true;  
                }
            }
        }
        if(!IsTraderEventUpcoming)
        {
            Log.Writeln("EVENT TRADER ADDED!");
            AddUpcomingEvent(EVENT_TYPE.TRADER, NTTimeManager.NTTimeGame, TRandom.Range(AIDifficultyManager.SPAWNRATE_TRADEREVENT_LOAD), 44);
        }

    }

    public SaveAIETAIPlayerController Save()
    {
        SaveAIETAIPlayerController save = new SaveAIETAIPlayerController()
        {
            OwnerID = AIPlayer.OwnerID,
            SaveAIETShortCircuitController = AIETShortCircuitController.Save(),
            SaveAIETTreeRemoveController = AIETTreeRemoveController.Save(),
            SaveAIETEventScheduleController = AIETEventScheduleController.Save(),
        };

        foreach (AIETUpcomingEventInfo aietUpcomingEventInfo in AIETUpcomingEventInfos)
        {
            save.SaveAIETUpcomingEventInfos.Add(aietUpcomingEventInfo.Save());
        }

        return save;
    }

    public void UpdateServer()
    {
        ntTimerCheck.Update();

        for (int i = 0; i < AIETUpcomingEventInfos.Count && ntTimerCheck.Check(); i++)
        {
            AIETUpcomingEventInfo updateInfo = AIETUpcomingEventInfos[i];

            if (updateInfo.TimeStampStart < NTTimeManager.NTTimeGame)
            {
                bool isAddNewUpcomatingEvent = IsAddNewUpcomingEvent(updateInfo);

                EXECUTE_RETURN executeReturn = ExecuteUpcomingEventServer(updateInfo);

                AIETUpcomingEventInfos.RemoveAt(i--);

                if (isAddNewUpcomatingEvent)
                {
                    TryAddNewUpcomingEvent(updateInfo.EventType, executeReturn);
                }

                ntTimerCheck.SetMin();

                break;
            }

        }

        AIETShortCircuitController.UpdateServer();

        AIETTreeRemoveController.UpdateServer(AIPlayer.OwnerID);
    }

    private bool IsAddNewUpcomingEvent(AIETUpcomingEventInfo a)
    {
        ItemAIEvent itemAIEvent = AIEventManager.GetItemAIEventByID(a.ItemAIEventID);
        if (itemAIEvent != null && itemAIEvent.AIEventTriggerInfo.IsNotUpdatingSchedule)
        {
            return false;
        }

        return true;
    }

    private EXECUTE_RETURN ExecuteUpcomingEventServer(AIETUpcomingEventInfo a)
    {
        if (a.EventType == EVENT_TYPE.NEW_COLONIST)
        {
            AIEventManager.TryAddAIEventGamOverNewColonist(AIPlayer.OwnerID);
            return EXECUTE_RETURN.VALID;
        }

        if (!DebugSettings.IS_TRIGGER_AIEVENT)
        {
            return EXECUTE_RETURN.BLOCKED;
        }

        //GAME OVER
        if(AIEndEventManager.IS_ENDEVENTACTIVE(AIPlayer.OwnerID))
        {
            return EXECUTE_RETURN.BLOCKED;
        }

        //Check peace time
        ItemAIEvent itemAIEventPeace = AIEventManager.GetItemAIEventByID(a.ItemAIEventID);
        if (itemAIEventPeace != null && itemAIEventPeace.AIEventDifficultyInfo.IsBlockedByPeaceTime && AIDifficultyManager.IsInPeaceTime(NTTimeManager.NTTimeGame))
        {
            return EXECUTE_RETURN.BLOCKED;
        }

        Log.Writeln("Execute event command " + a.EventType + " " + a.TimeStampStart + " " + a.TimeStampAdded);

        //NEW COLONIST REQUEST
        if (a.EventType == EVENT_TYPE.COLONIST_REQUEST)
        {
            List<Npc> npcs = NpcManager.GetAllAliveNpcsOfOwner(AIPlayer.OwnerID);
            int amountRequestsInUse = AIEventManager.GetAllEventOfItemIDAndOwner(5, AIPlayer.OwnerID);
            if (amountRequestsInUse + npcs.Count >= Settings.MAX_COLONISTS_PER_PLAYER)
            {
                Log.Writeln("Max Colonists Reached " + Settings.MAX_COLONISTS_PER_PLAYER);
                return EXECUTE_RETURN.VALID;
            }

            if (Settings.IS_DEMOMODE)
            {
                if (amountRequestsInUse + npcs.Count >= MaxDemoNPCs)
                {
                    return EXECUTE_RETURN.VALID;
                }
            }

            AIEventManager.TrySpawnAIEventColonistRequestServer(AIPlayer.OwnerID);
        }

        //ENEMY ATTACK
        else if (a.EventType == EVENT_TYPE.ENEMY_ATTACK || a.EventType == EVENT_TYPE.ENEMY_ATTACK_REVENGE)
        {
            if (a.ItemAIEventID == 35) //Animal Nest
            {
                AIEventManager.AddAIEventAnimalNest(AIPlayer.OwnerID, 0);
            }
            else if(itemAIEventPeace != null && itemAIEventPeace.AIEventTriggerInfo.IsTriggerDirectAttack)
            {
                AIEventManager.AddAIEventEnemyAttackDirect(103, 0, AIPlayer.OwnerID, a.ItemAIEventID);
            }
            else if (itemAIEventPeace == null || a.ItemAIEventID == -1)
            {
                AIEventManager.AddAIEventEnemyAttackPrepare(103, 0, AIPlayer.OwnerID, 27);
            }
            else
            {
                AIEventManager.AddAIEventEnemyAttackPrepare(103, 0, AIPlayer.OwnerID, a.ItemAIEventID);
            }
        }

        //WANDERER
        else if (a.EventType == EVENT_TYPE.WANDERER)
        {
            AIEventManager.TrySpawnAIEventWandererServer(AIPlayer.OwnerID, a.ItemAIEventID);
        }

        //ITEM TRADER
        else if (a.EventType == EVENT_TYPE.TRADER)
        {
            if (itemAIEventPeace == null)
            {
                return EXECUTE_RETURN.BLOCKED;
            }

            AIRadioMessageManager.AIPlayerRadioMessageInfo aIPlayerRadioMessageInfo = AIRadioMessageManager.IsEventCallDonw(itemAIEventPeace.ID, AIPlayer.OwnerID);
            List<Npc> npcs = NpcManager.GetAllAliveNpcsOfOwner(AIPlayer.OwnerID);

            if (aIPlayerRadioMessageInfo == null && npcs.Count < itemAIEventPeace.AIEventSpawnRequirementInfo.MinNpcCount)
            {
                Log.Writeln("EVENT TRADER: Too less npcs - " + npcs.Count + " | " + itemAIEventPeace.AIEventSpawnRequirementInfo.MinNpcCount);
                return EXECUTE_RETURN.TOO_LESS_COLONISTS;
            }

            AIEventManager.TrySpawnAIEventWandererServer(AIPlayer.OwnerID, a.ItemAIEventID);
        }

        //TRADER REVENGE
        else if (a.EventType == EVENT_TYPE.TRADER_REVENGE)
        {
            AIEventManager.TrySpawnAIEventWandererServer(AIPlayer.OwnerID, a.ItemAIEventID);
        }

        return EXECUTE_RETURN.VALID;
    }

    public static float CreateColonistRequestModifierByCount(int count)
    {
        float modifier = 1;

        if (count <= 1)
        {
            modifier = AIDifficultyManager.SPAWNRATE_COLONISTS_MODIFIER.x;
        }
        else if (count == 2)
        {
            modifier = AIDifficultyManager.SPAWNRATE_COLONISTS_MODIFIER.y;
        }
        else
        {
            modifier = AIDifficultyManager.SPAWNRATE_COLONISTS_MODIFIER.z;
        }

        if (count > 5)
        {
            modifier += 0.075f * (count - 5);
        }

        if (modifier > 2.0f)
        {
            modifier = 2.0f;
        }

        return modifier;
    }

    private void TryAddNewUpcomingEvent(EVENT_TYPE eventType, EXECUTE_RETURN executeReturn)
    {
        if (eventType == EVENT_TYPE.COLONIST_REQUEST)
        {
            int totalColonists = NTSettings.IS_SCENE_LOADED ? NpcManager.GetAllAliveNpcsOfOwner(AIPlayer.OwnerID).Count + 1 : NpcMainManager.ClientStartInfos[AIPlayer.OwnerID].NpcInitInfos.Count;

            float modifier = CreateColonistRequestModifierByCount(totalColonists);

            AddUpcomingEvent(EVENT_TYPE.COLONIST_REQUEST, NTTimeManager.NTTimeGame, TRandom.Range(AIDifficultyManager.SPAWNRATE_COLONISTREQUEST) * modifier * AIDifficultyManager.DIFF_MODIFIER_ET_NEW_NPC_SPAWNRATE);
        }
        else if (eventType == EVENT_TYPE.ENEMY_ATTACK)
        {
            AIETEventScheduleController.AIETEventScheduleInfo aietEventScheduleInfo =
                AIETEventScheduleController.GetNextAIETEventScheduleInfo(EVENT_TYPE.ENEMY_ATTACK, AIPlayer);

            AddUpcomingEvent(aietEventScheduleInfo.EventType, NTTimeManager.NTTimeGame, TRandom.Range(AIDifficultyManager.SPAWNRATE_ENEMYEVENT) * AIDifficultyManager.DIFF_MODIFIER_ET_ENEMY_SPAWNRATE, aietEventScheduleInfo.ItemAIEvent.ID);
        }
        else if (eventType == EVENT_TYPE.WANDERER)
        {
            AIETEventScheduleController.AIETEventScheduleInfo aietEventScheduleInfo =
                AIETEventScheduleController.GetNextAIETEventScheduleInfo(EVENT_TYPE.WANDERER, AIPlayer);

            AddUpcomingEvent(aietEventScheduleInfo.EventType, NTTimeManager.NTTimeGame, TRandom.Range(AIDifficultyManager.SPAWNRATE_DEFAULTEVENT) * AIDifficultyManager.DIFF_MODIFIER_ET_SPAWNRATE_DEFAULTEVENT, aietEventScheduleInfo.ItemAIEvent.ID);
        }
        else if (eventType == EVENT_TYPE.TRADER)
        {
            var SPAWNRATE = executeReturn == EXECUTE_RETURN.TOO_LESS_COLONISTS ? AIDifficultyManager.SPAWNRATE_TRADEREVENT_RETRY : AIDifficultyManager.SPAWNRATE_TRADEREVENT;

            float spawnTime = TRandom.Range(SPAWNRATE);

            AIETEventScheduleController.AIETEventScheduleInfo aietEventScheduleInfo =
                AIETEventScheduleController.GetNextAIETEventScheduleInfo(EVENT_TYPE.TRADER, AIPlayer);

            AddUpcomingEvent(aietEventScheduleInfo.EventType, NTTimeManager.NTTimeGame, spawnTime * AIDifficultyManager.DIFF_MODIFIER_ET_SPAWNRATE_DEFAULTEVENT, aietEventScheduleInfo.ItemAIEvent.ID);
        }
    }

    public void TryAddUpcomingRevengeEvent(float time, int itemEventID, EVENT_TYPE eventType)
    {
        AddUpcomingEvent(eventType, NTTimeManager.NTTimeGame, time * AIDifficultyManager.DIFF_MODIFIER_ET_ENEMY_SPAWNRATE, itemEventID);
    }

    public void TryAddNewColonistEvent(long timeStamp, float time)
    {
        AddUpcomingEvent(EVENT_TYPE.NEW_COLONIST, timeStamp, time);
    }

    private void AddUpcomingEvent(EVENT_TYPE type, long timeStampAdd, float time, int id = -1)
    {
        AIETUpcomingEventInfo aietUpcomingEventInfo = new AIETUpcomingEventInfo()
        {
            EventType = type,
            TimeStampAdded = timeStampAdd,
            TimeStampStart = timeStampAdd + (long)(time * 1000),
            ItemAIEventID = id,
        };

        AIETUpcomingEventInfos.Add(aietUpcomingEventInfo);

        AIETUpcomingEventInfos.Sort(delegate (AIETUpcomingEventInfo x, AIETUpcomingEventInfo y)
        {
            return x.TimeStampStart.CompareTo(y.TimeStampStart);
        });
    }

    public void TryUpdateExistingEvent(int itemAIEventID, float time, long timeStamp)
    {
        foreach (AIETUpcomingEventInfo a in AIETUpcomingEventInfos)
        {
            if (a.ItemAIEventID == itemAIEventID)
            {
                a.TimeStampStart = timeStamp + (long)(time * 1000);
                break;
            }
        }

        AIETUpcomingEventInfos.Sort(delegate (AIETUpcomingEventInfo x, AIETUpcomingEventInfo y)
        {
            return x.TimeStampStart.CompareTo(y.TimeStampStart);
        });
    }

    public float GetTimeUntilEvent(int itemAIEventID)
    {
        foreach (var a in AIETUpcomingEventInfos)
        {
            if (a.ItemAIEventID == itemAIEventID)
            {
                return (a.TimeStampStart - NTTimeManager.NTTimeGame) / 1000f;
            }
        }

        return -1;
    }

    public void DestroyAll()
    {
    }

    public void PrintUpcomingEvents()
    {
        Log.Writeln("Upcoming Events [" + AIPlayer.Title + "]:");

        foreach (AIETUpcomingEventInfo a in AIETUpcomingEventInfos)
        {
            Log.Writeln(a.EventType + ":");
            Log.Writeln("- " + a.ItemAIEventID);
            Log.Writeln("- " + a.TimeStampStart);
            Log.Writeln("- " + NTTimeManager.ConvertToCoolMappedValue((a.TimeStampStart - NTTimeManager.NTTimeGame) / 1000f));
        }
    }



    #region CLASSES

    public enum EVENT_TYPE
    {
        NULL,
        COLONIST_REQUEST,
        NEW_COLONIST,
        ENEMY_ATTACK,
        WANDERER,
        TRADER,
        TRADER_REVENGE,
        ENEMY_ATTACK_REVENGE
    };

    public enum EXECUTE_RETURN
    {
        VALID,
        TOO_LESS_COLONISTS,
        BLOCKED
    }

    #endregion
}
