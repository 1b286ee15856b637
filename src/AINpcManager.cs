/*
 * Keeps every AI controller in four public lists (npc groups, mental breakdowns, attack groups and
 * player groups), saves and reloads them, finds a controller by ID across all four lists, and runs
 * the per-frame server and client updates. Most networked actions follow one pattern. A public
 * `...Server` method builds an NTS packet with the current game time and a network random seed,
 * applies it locally through a shared private method, and then sends it through
 * NetworkAISpawnManager. The matching `...Client` method runs that same private method on the
 * received packet, so both sides execute identical steps. Spawn handlers on the client first set
 * the identity counter from the packet and afterwards report the created creature IDs back.
 * Controllers enter the lists only inside the Create/Convert/Load methods and leave through
 * NTAIDestroyGroup, the Remove methods, the load-time pruning or DestroyAll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// #NT
/// Manage all AINpcs in per AIController. 
/// </summary>
public static class AINpcManager
{
  //**************************************
  // Public
  //**************************************
  public enum SPAWN_TYPE
  { 
    /// <summary>
    /// Cast to a byte into NTS_AISpawnNpc.Type by NTSendSpawnNpcServer and cast back in
    /// NTAISpawnNpc, so the member order has to match on server and client.
    /// </summary>
    NULL,
    NEW_MEMBER
  }

  /// <summary>
  /// Sent as a byte in NTS_AIDespawnCreatures.Type; NT_AIDespawnCreatures writes an extra log line
  /// only for LEAVED_MAP and hands the value on to DestroyCreature.
  /// </summary>
  public enum DESPAWN_TYPE
  { 
    NULL,
    LEAVED_MAP,
    SPACE_SHIP
  }

  /// <summary>
  /// Sent as an int in the buy and sell packets and as a byte in the reassign packet; the buy path
  /// always uses BUY, the sell path SELL, and reassign uses whatever the caller passes.
  /// </summary>
  public enum ASSIGN_TYPE
  {
    NULL,
    NEW_MEMBER,
    BUY,
    SELL
  }
  /// <summary>
  /// Result of CreateAINpcSpawnCountInfo: CountMembers sets how many member npcs CreateNpcGroup
  /// loops over, CountTraders goes into the group's Init and into the trade interaction infos.
  /// </summary>
  public struct AINpcSpawnCountInfo
  {
    public int CountMembers;
    public int CountTraders;
  }

  /// <summary>
  /// #NT
  /// AIControllers with AINpcs. They are the target of the colonists.
  /// </summary>
  public static List<AIControllerNpcGroup> aiControllersGroup = new List<AIControllerNpcGroup>();

  /// <summary>
  /// #NT
  /// If are Maddnes reached, npc ssigned to this controller and doing stuff.
  /// </summary>
  public static List<AIControllerNpcBreakDown> aiControllersBreakDown = new List<AIControllerNpcBreakDown>();
  
  /// <summary>
  /// #NT
  /// AIControllers with AINpcs. They want to destroy you with weapons.
  /// </summary>
  public static List<AIControllerNpcAttack> aiControllersAttack = new List<AIControllerNpcAttack>();

  /// <summary>
  /// #NT
  /// AIControllers with AINpcs given by Player for Quests or Offer
  /// </summary>
  public static List<AIControllerNpcPlayerGroup> aiControllersPlayerGroup = new List<AIControllerNpcPlayerGroup>();

  /// <summary>
  /// Pre calc all aiControllersGroup which have Events enabled
  /// </summary>
  private static List<AIControllerNpcGroup> AIControllerNpcGroupsUpdate = new List<AIControllerNpcGroup>();

  /// <summary>
  /// Only empties the four public lists; no controller's Destroy is called and npc references to
  /// controllers stay as they are. Load appends rather than replaces, so this has to run before
  /// Load to avoid duplicate controllers.
  /// </summary>
  public static void DestroyAll()
  { 
    aiControllersGroup.Clear();
    aiControllersBreakDown.Clear();
    aiControllersAttack.Clear();
    aiControllersPlayerGroup.Clear();
  }

  /// <summary>
  /// Each controller writes its own save object, and the lists are stored in their current order in
  /// four separate collections that Load reads back one by one.
  /// </summary>
  public static SaveAINpcManager Save()
  {
    SaveAINpcManager save = new SaveAINpcManager();

    for (int i = 0; i < AINpcManager.aiControllersGroup.Count; i++)
    {
      save.SaveAIControllerNpcGroups.Add(AINpcManager.aiControllersGroup[i].Save());
    }

    for (int i = 0; i < AINpcManager.aiControllersBreakDown.Count; i++)
    {
      save.SaveAIControllerNpcBreakDown.Add(AINpcManager.aiControllersBreakDown[i].Save());
    }

    for (int i = 0; i < AINpcManager.aiControllersAttack.Count; i++)
    {
      save.SaveAIControllerNpcAttack.Add(AINpcManager.aiControllersAttack[i].Save());
    }

    for (int i = 0; i < AINpcManager.aiControllersPlayerGroup.Count; i++)
    {
      save.SaveAIControllerNpcPlayerGroup.Add(AINpcManager.aiControllersPlayerGroup[i].Save());
    }
    
    return save;
  }

  /// <summary>
  /// Appends to the existing lists: each saved entry becomes a new controller that loads itself.
  /// Attack controllers are then pruned of dead npcs, and any attack controller left with no npcs
  /// is dropped. Player groups are loaded after the pruning, so the pruning never touches them.
  /// </summary>
  public static void Load(SaveAINpcManager save)
  {
    for (int i = 0; i < save.SaveAIControllerNpcGroups.Count; i++)
    {
      AIControllerNpcGroup aiContoroller = new AIControllerNpcGroup();
      aiContoroller.Load(save.SaveAIControllerNpcGroups[i]);
      AINpcManager.aiControllersGroup.Add(aiContoroller);
    }

    for (int i = 0; i < save.SaveAIControllerNpcBreakDown.Count; i++)
    {
      AIControllerNpcBreakDown aiContoroller = new AIControllerNpcBreakDown();
      aiContoroller.Load(save.SaveAIControllerNpcBreakDown[i]);
      AINpcManager.aiControllersBreakDown.Add(aiContoroller);
    }

    for (int i = 0; i < save.SaveAIControllerNpcAttack.Count; i++)
    {
      AIControllerNpcAttack aiContoroller = new AIControllerNpcAttack();
      aiContoroller.Load(save.SaveAIControllerNpcAttack[i]);
      AINpcManager.aiControllersAttack.Add(aiContoroller);
    }

    //FixAIControllerAttackBugs
    for (int i = 0; i < aiControllersAttack.Count; i++)
    {
      Log.Writeln("Load AIAttackGroup...");
      // After RemoveAt(j) the next npc moves down into slot j, so j-- makes the loop check that
      // slot again. Example: dead npcs at 0 and 1 → remove 0, j goes to -1 and then to 0, and the
      // npc that was at 1 is checked and removed as well.
      for (int j = 0; j < aiControllersAttack[i].Npcs.Count; j++)
      {
        Npc npc = aiControllersAttack[i].Npcs[j];
        Log.Writeln(npc.CreatureControlInfo.GetFullName() + " - IsDead: " + npc.NpcStatusController.IsDead());
        if (npc.NpcStatusController.IsDead())
        {
          // The dead npc is taken out of this controller's list, so its back reference is cleared
          // too and no link is left to a controller it is no longer part of.
          npc.AIController = null;
          aiControllersAttack[i].Npcs.RemoveAt(j);
          j--;
        }
      }
      if (aiControllersAttack[i].Npcs.Count == 0)
      {
        Log.Writeln(Log.WARN, "- REMOVED AI GROUP ATTACK ON LOAD - ");
        // The post-decrement removes index i and then steps i back by one, so the loop's i++ lands
        // on the same index again, now holding the next controller.
        aiControllersAttack.RemoveAt(i--);
      }
    }

    for (int i = 0; i < save.SaveAIControllerNpcPlayerGroup.Count; i++)
    {
      AIControllerNpcPlayerGroup aiContoroller = new AIControllerNpcPlayerGroup();
      aiContoroller.Load(save.SaveAIControllerNpcPlayerGroup[i]);
      AINpcManager.aiControllersPlayerGroup.Add(aiContoroller);
    }
  }
  /// <summary>
  /// Searches for AIController with given id. ID can be also defined in TPL of Offer or Quest. 
  /// </summary>
  /// <typeparam name="T"></typeparam>
  /// <param name="id"></param>
  /// <returns></returns>
  public static T GetAIControllerAs<T>(int id) where T : AIControllerBase
  { 
    // Searches the lists in the fixed order group, breakdown, attack, player group and returns the
    // first controller whose ID matches, cast with `as`. A match of a type that isn't T gives null
    // immediately; the search does not go on to later lists.
    foreach (AIControllerNpcGroup aiControllerGroup in AINpcManager.aiControllersGroup)
    { 
      if(aiControllerGroup.ID == id)
        return aiControllerGroup as T;
    }

    foreach (AIControllerNpcBreakDown aiControllerMind in AINpcManager.aiControllersBreakDown)
    {
      if (aiControllerMind.ID == id)
        return aiControllerMind as T;
    }

    foreach (AIControllerNpcAttack aiControllerAttack in AINpcManager.aiControllersAttack)
    {
      if (aiControllerAttack.ID == id)
        return aiControllerAttack as T;
    }

    foreach (AIControllerNpcPlayerGroup aiControllerPlayerGroup in AINpcManager.aiControllersPlayerGroup)
    {
      if (aiControllerPlayerGroup.ID == id)
        return aiControllerPlayerGroup as T;
    }

    // No controller in any list has this ID.
    return null;
  }

  /// <summary>
  /// LOCAL & NTS called command! Must try to remove npc from AIController. Also handle SendNTAIDestroyGroupServer
  /// </summary>
  /// <param name="npc"></param>
  public static void TryRemoveNpcFromAIController(Npc npc, long timeStamp)
  { 
    // Works only from npc.AIController; a null controller means the call does nothing, so it can
    // be used on any npc.
    AIControllerBase aiController = npc.AIController;

    if (aiController == null)
      return;

    // The controller drops the npc before the npc's references are cleared, so RemoveSomething
    // still sees the npc in its linked state.
    aiController.RemoveSomething(npc, timeStamp);
    
    // For a breakdown controller the mental breakdown link is cleared and npc.AIController is left
    // untouched.
    if (aiController is AIControllerNpcBreakDown)
    {
      npc.AIControllerMentalBreakDown = null;
    }
    else
    {
      // For every other kind the regular link is cleared and the controller's ID is kept on the
      // npc.
      npc.AIController = null;

      //Because npcs are single destroyed before AIController
      npc.AIControllerIDAfterDied = aiController.ID;    
    }
    // Only the server starts the group destroy, and only once the controller reports itself
    // destroyed; clients get it later through NTAIDestroyGroupClient.
    if (aiController.IsDestoyed() && NTSettings.IsServer())
      SendNTAIDestroyGroupServer(aiController);
  }

  /// <summary>
  /// Deletes null pointer in Group and Attack
  /// </summary>
  public static void SendNTAIDestroyGroupServer(AIControllerBase aiController)
  { 
    // Stamped with the current game time, applied locally first and then broadcast, so server and
    // client remove the controller with the same timestamp.
    NTS_AIDestroyGroup nts = new NTS_AIDestroyGroup();
    nts.TimeStamp = NTTimeManager.NTTimeGame;
    nts.AIConrollerID = aiController.ID;

    NTAIDestroyGroup(nts);
    NetworkAISpawnManager.SendAIDestroyGroupServer(nts);
  }

  /// <summary>
  /// Delete destroyed AINpcControlleers 
  /// </summary>
  /// <param name="nts"></param>
  public static void NTAIDestroyGroupClient(NTS_AIDestroyGroup nts)
  {
    // The client runs the same removal the server already ran locally.
    NTAIDestroyGroup(nts);
  }

  /// <summary>
  /// Wraps a controller and a timestamp into a packet without sending it. The conversion path uses
  /// it because that path already runs on both sides from its own packet.
  /// </summary>
  private static void NTAIDestroyGroup(AIControllerBase aiController, long timeStamp)
  { 
    NTS_AIDestroyGroup nts = new NTS_AIDestroyGroup();
    nts.AIConrollerID = aiController.ID;
    nts.TimeStamp = timeStamp;
    NTAIDestroyGroup(nts);
  }

  private static void NTAIDestroyGroup(NTS_AIDestroyGroup nts)
  { 
    // An unknown ID gives null, and then none of the type checks match, so nothing happens. Player
    // group controllers also match none of the checks; they leave their list through
    // RemoveNpcPlayerGroup. In each matching case Destroy runs before the controller is removed
    // from its list.
    AIControllerBase aiController = AINpcManager.GetAIControllerAs<AIControllerBase>(nts.AIConrollerID);
    if (aiController is AIControllerNpcGroup)
    {
      aiController.Destroy(nts.TimeStamp);
      AINpcManager.aiControllersGroup.Remove( (AIControllerNpcGroup)aiController);
      Log.Writeln(Log.INFO, "AI NpcGroup destroyed");
    }
    if (aiController is AIControllerNpcBreakDown)
    {
      aiController.Destroy(nts.TimeStamp);
      AINpcManager.aiControllersBreakDown.Remove((AIControllerNpcBreakDown)aiController);
      Log.Writeln(Log.INFO, "AI NpcBreakDown destroyed");
    }
    if (aiController is AIControllerNpcAttack)
    {
      aiController.Destroy(nts.TimeStamp);
      AINpcManager.aiControllersAttack.Remove((AIControllerNpcAttack)aiController);
      Log.Writeln(Log.INFO, "AI NpcAttack destroyed");
    }
  }

  /// <summary>
  /// #NT
  /// Server control. Updates all AINpc Controllers and send stuff to clients. Updat AI State Machines. 
  /// </summary>
  public static void UpdateServer()
  {

    // Update Group First, sets Active
    AIControllerNpcGroupsUpdate.Clear();
    // The groups are copied into a separate list before they are updated. If a group update
    // changes aiControllersGroup (conversion and destroy both remove from it), the loop runs over
    // the copy and avoids the exception that List enumerators throw when their list changes.
    foreach (AIControllerNpcGroup aiControllerGroup in aiControllersGroup)
    {
      AIControllerNpcGroupsUpdate.Add(aiControllerGroup);
    }

    // Attack controllers are updated first, directly from their live list, then the npc groups
    // from the copy, then the player groups.
    foreach (AIControllerNpcAttack aiControllerAttack in AINpcManager.aiControllersAttack)
    {
      aiControllerAttack.UpdateServer();
    }

    foreach (AIControllerNpcGroup aiControllerGroup in AIControllerNpcGroupsUpdate)
    {
      aiControllerGroup.UpdateServer();
    }

    
    foreach (AIControllerNpcPlayerGroup aiControllerPlayerGroup in aiControllersPlayerGroup)
    {
      aiControllerPlayerGroup.UpdateServer();
    }

  }
  /// <summary>
  /// Clients only update attack controllers; groups, breakdowns and player groups get no
  /// client-side update here.
  /// </summary>
  public static void UpdateClient()
  {
    foreach (AIControllerNpcAttack aiControllerAttack in AINpcManager.aiControllersAttack)
    {
      aiControllerAttack.UpdateClient();
    }
  }

  /// <summary>
  /// Generates TerrainBlock start and target for GameOver event.
  /// Generates world intro story for client.
  /// </summary>
  /// <param name="aiPlayerID"></param>
  /// <param name="spawnType"></param>
  /// <returns></returns>
  public static Npc NTTrySendAIGameOverSpawnNpServer(int aiPlayerID, AINpcManager.SPAWN_TYPE spawnType)
  {
    // Looks for a colonist spawn map point (start and target) for this AI player's TPNL. If none
    // is found, it falls back to a single spawn block.
    AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(aiPlayerID);
    AIMF_Info aimf = AIMF.GetValidAIMapPointColonistSpawn(aiPlayer.TPNL, aiPlayerID);
    TerrainBlock tStart = null;
    TerrainBlock tTarget = null;
    if (aimf == null)
    {
      Log.Writeln(Log.ERROR, "AIMF = null | Was not able to spawn new colonist...\nTry spawn direct...");      
      // In the fallback the same block serves as both start and target of the first walk job.
      tStart = AIMapManager.GetValidTerrainBlockForAnimalSpawn(2147483648u);
      tTarget = tStart;
      if (tStart == null)
      { 
        Log.Writeln(Log.ERROR, "Was not able to add new colonist... :/");
        // Neither a map point nor a fallback block was found; callers get null and no packet is
        // sent.
        return null;
      }
    }
    else
    {
      tStart = aimf.TerrainBlockStart;
      tTarget = aimf.TerrainBlockTarget;
    }

    Npc npc = NTSendSpawnNpcServer(tStart, tTarget, aiPlayerID, spawnType);
    return npc;
  }

  //! Send SpawnNpcAtTerrainBlock and invoke local ai npc
  private static Npc NTSendSpawnNpcServer(TerrainBlock tStart, TerrainBlock tTarget, int aiPlayerID, AINpcManager.SPAWN_TYPE spawnType)
  {
    // The seed and the server's current identity ID travel in the packet; the client handler sets
    // both before running NTAISpawnNpc, so both sides create the npc from the same starting
    // values.
    NTS_AISpawnNpc nts = new NTS_AISpawnNpc();
    nts.TimeStamp = NTTimeManager.NTTimeGame;
    nts.AIPlayerID = aiPlayerID;
    nts.Seed = TRandom.GetRandomSeedNetwork();
    nts.NTIdentiyIDInitCLIENT = NTIdentityManager.GetNTIdentityID_SERVER();
    nts.TerrainBlockStart = NTIdentityManager.GetTerrainBlockNTID(tStart);
    nts.TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(tTarget);
    nts.Type = (byte)spawnType;
    // Applied locally before sending. The packet is sent even if the local spawn returned null
    // because the start block wasn't walkable.
    Npc npc = NTAISpawnNpc(nts);
    NetworkAISpawnManager.SendAISpawnNpcServer(nts);
    return npc;
  }

  /// <summary>
  /// Spawns one Npc
  /// </summary>
  /// <param name="nts"></param>
  public static void NTAISpawnNpcClient(NTS_AISpawnNpc nts)
  {
    // The identity counter must be set before creation so that the npc gets the same identity IDs
    // it got on the server.
    NTIdentityManager.SetNTIdentityID_CLIENT(nts.NTIdentiyIDInitCLIENT);
    Npc npc = NTAISpawnNpc(nts);
    // No npc was created (start not walkable), so there is nothing to confirm to the server.
    if (npc == null)
      return;
    // Reports the new npc's identity ID back once the client has created it.
    NetworkAISpawnManager.SendAISpawnCreaturesFinishedClient(npc.NTIdentity.ID);
  }

  /// <summary>
  /// Spawn npc for given terrain block. tTarget will be used for job history.
  /// tStart and tTarget will be corrected able to walk points
  /// </summary>
  /// <param name="nts"></param>
  private static Npc NTAISpawnNpc(NTS_AISpawnNpc nts)
  {
    // Both packet IDs are resolved to blocks and moved to a walkable block via
    // GetWalkableTerrainBlockInYMinus.
    TerrainBlock tStart = TF.GetWalkableTerrainBlockInYMinus(NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockStart));
    TerrainBlock tTarget = TF.GetWalkableTerrainBlockInYMinus(NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget));
    
    //Copter or anythink else
    if (tStart == null)
    { 
      // Only the start block is checked; a null target is passed on to the walk job.
      return null;
    }


    // The seed is set before CreateNpc and the trait, expectation and mood calls, so every random
    // draw after this matches across machines.
    TRandom.SetRandomSeedNetwork(nts.Seed);
    AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(nts.AIPlayerID);
    Npc npc = CreateNpc(aiPlayer, tStart, tTarget, nts.TimeStamp);

    // Only for player-owned npcs: trait and expectation updates run for the new npc's owner, using
    // the same timestamp and seed.
    if (aiPlayer.IsPlayer)
    {
      NpcTraitManager.MakeNpcTraitActionOnDieOrSpawn(npc.NTIdentity.OwnerID, nts.TimeStamp);
      NpcExpectationManager.NTSetAllNpcExpectationInfos(npc.NTIdentity.OwnerID, nts.TimeStamp, nts.Seed, true);
    }

    // The spawn type comes back from the packet byte and selects the spawn mood.
    MoodFunctions.AddNewColonistSpawnMood(npc, (SPAWN_TYPE)nts.Type, nts.TimeStamp);
    return npc;
  }

  /// <summary>
  /// Creates and inits npc, gets reachable target point by given targetTerrainBlock, create empty controller and give first job.
  /// </summary>
  /// <param name="aiPlayer"></param>
  private static Npc CreateNpc(AIPlayer aiPlayer, TerrainBlock tStart, TerrainBlock tTarget, long timeStamp)
  {

    // Created with a null controller, so a colonist spawned this way belongs to no AI controller.
    // It is placed at tStart and immediately gets a go-to job toward tTarget.
    Npc npc = MainManager.NpcManager.CreateNpcFromAIPlayer(aiPlayer, null, tStart, timeStamp);

    //GenerateRandomGoal calls update UI
    CreatureJobGoToTerrainBlock.CreateJobSelectInfoInstantWay(npc, tTarget, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, 2, timeStamp, CreatureJobGoToTerrainBlock.WAITTIME_DONOTHING);
    return npc;
  }

  /// <summary>
  /// Get groupInfo by Key
  /// </summary>
  /// <param name="aiInfoContainer"></param>
  /// <param name="aiInfoIndex"></param>
  private static void CreateRightAttack(AIPlayer aiPlayerTarget, ref AINpcGroupCreateInfoContainer aiInfoContainer, ref int aiInfoIndex, AIIS aiis)
  { 
    // Only when the AIIS asks for a group key does this replace the container and index with those
    // from the AIIS; otherwise both ref values stay as the caller set them.
    if (aiis.IsUseGroupKey)
    {
      aiInfoContainer = AINpcCreateManager.GetAINpcGroupCreateInfoContainerByKey(aiis.AIGroupKey);
      aiInfoIndex = aiis.AIGroupIndex;
      // The log reads the entry at the new index inside the new container, so that index must be
      // valid for it.
      Log.Writeln(Log.INFO, "AITechKey selected: " + aiInfoContainer.AINpcGroupCreateInfos[aiInfoIndex].AITechKey + " | " + aiPlayerTarget);
    }
  }

  /// <summary>
  /// #NT
  /// Spawns set of fighting Npcs. Target will be calculated by prepareStrategy
  /// </summary>
  public static AIControllerNpcAttack NTTrySendAISpawnNpcAttackFromGroupServer(int aiPlayerIDThis, int aiPlayerIDTarget, int itemEventID, AIIS aiis)
  {
    // Resolves the event's group info for the target player, decides prepare and attack types,
    // creates start positions and checks equipment points. It returns null when any step fails and
    // otherwise spawns the attack group through a packet.
    AIPlayer aiPlayerThis = AIPlayerManager.GetAIPlayer(aiPlayerIDThis);
    AIPlayer aiPlayerTarget = AIPlayerManager.GetAIPlayer(aiPlayerIDTarget);

    //Get and set Strategy
    AIControllerNpcAttack.PREPARE_TYPE prepareType = AIControllerNpcAttack.PREPARE_TYPE.DEFAULT;
    // Both types start at DEFAULT and can be changed by AIC_CreateStrategyModifiersGroup from the
    // attack info.
    AIControllerNpcAttack.ATTACK_TYPE attackType = AIControllerNpcAttack.ATTACK_TYPE.DEFAULT;
        
    //Get Attack Info from PSI and set npcsCount to spawn
    ItemAIEvent ate = AIEventManager.GetItemAIEventByID(itemEventID);
    AINpcGroupCreateInfoContainer aiInfoContainer = null;
    // -1 until the chosen create info is found in its container; the index, not the object, is
    // what travels to clients.
    int aiInfoIndex = -1;

    AINpcGroupCreateInfo agci = null;
    AINpcGroupAttackInfo attackInfo = null;
    // An unknown event ID stops the whole spawn before any container lookup.
    if (ate != null)
    {            
      aiInfoContainer = AINpcCreateManager.GetAINpcGroupCreateInfoContainerByKey(ate.AIEventCreateGroupInfo.GroupKey);
      agci = AINpcCreateManager.TryGetAINpcGroupCreateInfo(aiInfoContainer, aiPlayerIDTarget);
      // The index of the info chosen for the target player; CreateNpcAttackGroup later indexes the
      // container with it directly.
      aiInfoIndex = aiInfoContainer.AINpcGroupCreateInfos.IndexOf(agci);
      CreateRightAttack(aiPlayerTarget, ref aiInfoContainer, ref aiInfoIndex, aiis);
      attackInfo = AINpcCreateManager.GetAINpcGroupAttackInfo(agci.AINpcCreateAttackInfoKS);      
    }
    else
    { 
      Log.Writeln(Log.ATTSTS, "AIEventItemID Invalid | Was not able to place npc attack...");
      return null; 
    }



    // Needs attackInfo, so it can only run after the event branch above.
    AIAT.AIC_CreateStrategyModifiersGroup(attackInfo, ref prepareType, ref attackType);

    // The AIIS must get valid start positions; without them no packet is sent and null is
    // returned.
    if (!AIAnimalManager.CreateStartPoisitonsByAIIS(aiPlayerThis, aiPlayerTarget, aiis))
    { 
      return null;      
    }

    // A BUILDCOMPONENTS init forces the attack type, whatever the strategy modifiers chose.
    if (aiis.InitType == AIIS.INIT_TYPE.BUILDCOMPONENTS)
    {
      attackType = AIControllerNpcAttack.ATTACK_TYPE.BUILDCOMPONENTS;
    }  


      // Zero means no preset: the value is the target's equipment value times the multiplier,
      // truncated to int. Example: 333 × 1.5 = 499.5 → 499.
      if (aiis.EquipmentPoints == 0)
      {
        aiis.EquipmentPoints = AIF.CaluclateEquipValueOfAIPlayer(aiPlayerTarget);
        aiis.EquipmentPoints = (int)((float)aiis.EquipmentPoints * attackInfo.EquipmentPointMultiplier);
      }

      // Preset values and computed values both have to reach the attack info's minimum, or the
      // attack is abandoned.
      if (aiis.EquipmentPoints < attackInfo.MinEquipmentPoints)
      {
        Log.Writeln(Log.ATTSTS, "Equipmentpoints to low | Was not able to place npc attack...");
        return null;      
      }
   


    AIControllerNpcAttack aiControllerAttack = null;

    // DEFAULT and SIEGE both compute the destruction value for the target and send with a siege
    // points value of 2. Any other prepare type leaves aiControllerAttack null, and null is
    // returned.
    if (prepareType == AIControllerNpcAttack.PREPARE_TYPE.DEFAULT)
    {
      float value = AIAT.AIC_ObjectiveDestruction_TryCalculateDestructionValueServer(aiPlayerTarget);
      aiControllerAttack = NTSendSpawnNpcAttackGroupAtTerrainBlock(aiInfoContainer.KeyThis, aiInfoIndex, (byte)prepareType, (byte)attackType, 0, aiPlayerIDThis, aiPlayerIDTarget, 2, value, aiis);
    }
    else if (prepareType == AIControllerNpcAttack.PREPARE_TYPE.SIEGE)
    {
      float siegePoints = AIAT.AIC_ObjectiveDestruction_TryCalculateDestructionValueServer(aiPlayerTarget);
      aiControllerAttack = NTSendSpawnNpcAttackGroupAtTerrainBlock(aiInfoContainer.KeyThis , aiInfoIndex, (byte)prepareType, (byte)attackType, 0, aiPlayerIDThis, aiPlayerIDTarget, 2, siegePoints, aiis);      
    }

    return aiControllerAttack;
  }

  /// <summary>
  /// Carries the container key and index instead of objects, plus the seed and the server identity
  /// ID. The AIIS is converted to its network form, then the packet is applied locally and sent.
  /// </summary>
  private static AIControllerNpcAttack NTSendSpawnNpcAttackGroupAtTerrainBlock(string groupKey, int aiInfoIndex, byte prepareType, byte attackType, byte attackImmoType, int aiPlayerIDThis, int aiPlayerIDTarget, int siegePoints, float desturctionPoints, AIIS aiis)
  {
    NTS_AISpawnNpcAttack nts = new NTS_AISpawnNpcAttack();
    nts.TimeStamp = NTTimeManager.NTTimeGame;
    nts.AIPlayerIDThis = aiPlayerIDThis;
    nts.AIPlayerIDTarget = aiPlayerIDTarget;
    nts.AIInfoContainerKey = groupKey;
    nts.AIInfoIndex = aiInfoIndex;
    nts.PrepareType = prepareType;
    nts.AttackType = attackType;
    nts.AttackImmoType = attackImmoType;
    nts.SiegePoints = siegePoints;
    nts.Seed = TRandom.GetRandomSeedNetwork();
    nts.NTIdentiyIDInitCLIENT = NTIdentityManager.GetNTIdentityID_SERVER();
    nts.ItemCreatureID = 10;
    nts.ObjectiveDestructionMaxPoints = desturctionPoints;
    nts.NTS_AIIS = AIIS.ConvertFrom(aiis);

    AIControllerNpcAttack aiControllerAttack = NTAISpawnNpcAttackGroup(nts);
    NetworkAISpawnManager.SendAISpawnNpcAttackServer(nts);
    return aiControllerAttack;
  }

  /// <summary>
  /// The client sets the identity counter from the packet before creating, and confirms creation
  /// only when a controller came out of it.
  /// </summary>
  public static void NTAISpawnNpcAttackClient(NTS_AISpawnNpcAttack nts)
  {
    NTIdentityManager.SetNTIdentityID_CLIENT(nts.NTIdentiyIDInitCLIENT);
    AIControllerBase aiControllerAttack = NTAISpawnNpcAttackGroup(nts);
    if (aiControllerAttack == null)
      return;
    // The client reports every creature ID the new attack controller created.
    NetworkAISpawnManager.SendAISpawnCreaturesFinishedClient(aiControllerAttack.GetCreatureInitIDList());
  }

  /// <summary>
  /// Spawn set of npcs to attack enemy AI.
  /// Npcs will be equipped by info from PSI
  /// </summary>
  /// <param name="nts"></param>
  private static AIControllerNpcAttack NTAISpawnNpcAttackGroup(NTS_AISpawnNpcAttack nts)
  {
    
    // The seed is set first, so every random step in the group creation matches the server's.
    TRandom.SetRandomSeedNetwork(nts.Seed);
    TerrainBlock tStart = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.NTS_AIIS.TerrainBlockStart);
    TerrainBlock tTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.NTS_AIIS.TerrainBlockTarget);
    AIIS aiis = AIIS.ConvertTo(nts.NTS_AIIS);
    // Null when the start block has no walkable block below it; then neither strategy start nor
    // targets are set.
    AIControllerNpcAttack aiControllerAttack = CreateNpcAttackGroup(ItemDataBase.GetItemByID<ItemCreature>(nts.ItemCreatureID), tStart, nts.AIInfoContainerKey, nts.AIInfoIndex, nts.PrepareType, nts.AttackType, nts.AttackImmoType, nts.AIPlayerIDThis, nts.AIPlayerIDTarget, nts.TimeStamp, aiis);
    if (aiControllerAttack == null)
      return null;
    
    // DEFAULT starts the destruction objective from the spawn block.
    if (aiControllerAttack.PrepareType == AIControllerNpcAttack.PREPARE_TYPE.DEFAULT)
      aiControllerAttack.StartFromEventDestruction(tStart, nts.ObjectiveDestructionMaxPoints);

    // SIEGE looks the attack info up again from the container key and the target player, not from
    // nts.AIInfoIndex. It creates siege items at the start and blueprints from the first siege
    // strategy entry at the target, then starts destruction from the target.
    // ItemsBuildComponentStrategySiege therefore needs at least one entry.
    if (aiControllerAttack.PrepareType == AIControllerNpcAttack.PREPARE_TYPE.SIEGE)
    {
      
      AINpcGroupCreateInfoContainer aiInfoContainer = null;
      AINpcGroupCreateInfo agci = null;
      AINpcGroupAttackInfo attackInfo = null;
      aiInfoContainer = AINpcCreateManager.GetAINpcGroupCreateInfoContainerByKey(nts.AIInfoContainerKey);
      agci = AINpcCreateManager.TryGetAINpcGroupCreateInfo(aiInfoContainer, nts.AIPlayerIDTarget);
      attackInfo = AINpcCreateManager.GetAINpcGroupAttackInfo(agci.AINpcCreateAttackInfoKS);
      AIAT.AIC_PrepareSiege_TryCreateItems(aiControllerAttack.AIPlayerThis, attackInfo, tStart, nts.TimeStamp);
      AIAT.AIC_PrepareSiege_TryAddSiegeBluePrints(aiControllerAttack, attackInfo.ItemsBuildComponentStrategySiege[0], tTarget, nts.TimeStamp);
      aiControllerAttack.StartFromEventDestruction(tTarget, nts.ObjectiveDestructionMaxPoints);
    }

    // Whatever targets the strategy start set are replaced by exactly the build components listed
    // in the AIIS.
    if (aiis.InitType == AIIS.INIT_TYPE.BUILDCOMPONENTS)
    { 
      aiControllerAttack.AICAttackTargetsController.Clear();
      foreach (BuildComponent bc in aiis.BuildComponentsTarget)
      {
        aiControllerAttack.AICAttackTargetsController.AddBuildComponent(bc);
      }
    }

    return aiControllerAttack;
  }

  public static AIControllerNpcAttack CreateNpcAttackGroup(ItemCreature item, TerrainBlock terrainBlock, string groupKey, int aiInfoindex, byte prepareType, byte attackType, byte attackImmoType, int aiPlayerIDThis, int aiPlayerIDTarget, long timeStamp, AIIS aiis)
  {
    // Moves the spawn down to a walkable block; without one, no controller is created or added.
    terrainBlock = TF.GetWalkableTerrainBlockInYMinus(terrainBlock);
    if (terrainBlock == null)
    { 
      return null;
    }

    AIPlayer aiPlayerThis = AIPlayerManager.GetAIPlayer(aiPlayerIDThis);
    AIPlayer aiPlayerTarget = AIPlayerManager.GetAIPlayer(aiPlayerIDTarget);

    AINpcGroupCreateInfoContainer agcic = null;
    AINpcGroupCreateInfo agci = null;
    AINpcGroupAttackInfo attackInfo = null;

    agcic = AINpcCreateManager.GetAINpcGroupCreateInfoContainerByKey(groupKey);
    // The index is used without a bounds check, so it must point into this container's list; -1
    // would throw.
    agci = agcic.AINpcGroupCreateInfos[aiInfoindex];
    attackInfo = AINpcCreateManager.GetAINpcGroupAttackInfo(agci.AINpcCreateAttackInfoKS);
    AINpcGroupSpawnInfo aspi = AINpcCreateManager.GetAINpcGroupSpawnInfo(agci.AINpcGroupSpawnInfoKS);

    

    AIControllerNpcAttack aiControllerAttack = new AIControllerNpcAttack();
    // Gets a fresh ID from AIMainManager before Init, so the ID is set before anything else uses
    // the controller.
    aiControllerAttack.InitID(AIMainManager.GetNextAICONTROLLERID());
    aiControllerAttack.Init(aiPlayerThis, aiPlayerTarget, agcic, aiInfoindex, (AIControllerNpcAttack.PREPARE_TYPE)prepareType, (AIControllerNpcAttack.ATTACK_TYPE)attackType, (AIControllerNpcAttack.ATTACK_IMMO_TYPE)attackImmoType, item);

    // Kept within 50–1150 before the npcs are equipped, e.g. 0 → 50 and 2000 → 1150. Passed by
    // ref, so CreateAttackNpcs can change it; the value after the call is logged below.
    aiis.EquipmentPoints = Mathf.Clamp(aiis.EquipmentPoints, 50, 1150);
    List<NpcCreator.NpcEquipmentCreateInfo> equips = NpcCreator.CreateAttackNpcs(AINpcCreateManager.GetAINpcCreateEquipInfo(agci.AINpcCreateEquipInfoKS), ref aiis.EquipmentPoints);
    // One npc per equipment entry, searched within range 4 of the spawn. The weapon type picks the
    // skill profile: a melee weapon gives the melee profile, anything else the ranged one.
    for (int j = 0; j < equips.Count; j++)
    {
      Npc npc = CreateNpcForAttackController(aiControllerAttack, agci, aspi, aiPlayerThis, terrainBlock, timeStamp, 4, (equips[j].ItemWeapon is ItemWeaponMelee), false);
      NpcCreator.CreateWeaponRangeForNpc(npc, timeStamp , equips[j].ItemWeapon, equips[j].ItemBlock, equips[j].ItemAmmo);
      // Attack npcs start in combat state right away.
      npc.CreatureCombatController.SetCombatState(true);
    }
    

    //Create extra stuff for given initattackgroup
    foreach (Npc npc in aiControllerAttack.Npcs)
    {
      // Runs after all npcs exist and over the controller's Npcs list, which
      // CreateNpcForAttackController fills through AddMember.
      NpcCreator.CreateSEsForNpc(npc, agci.AINpcCreateSEChanceInfo, timeStamp);
      NpcCreator.CreateSchedulesForNpc(npc, agci.AINpcCreateScheduleInfo);
      NpcCreator.CreateSupplyBagForNpc(npc, AINpcCreateManager.GetAINpcCreateSupplyBagInfo(agci.AINpcCreateSupplyBagInfoKS));
    }

    // The whole group is registered with the relationship manager at once, after every member has
    // been created.
    AIRelationShipManager.AddNewNpcGroup(aiControllerAttack.Npcs, timeStamp);
    Log.Writeln("EqipmentPoints left: " + aiis.EquipmentPoints);
    // Added to the list only at the end, so GetAIControllerAs cannot find the controller while it
    // is still being built.
    AINpcManager.aiControllersAttack.Add(aiControllerAttack);
    return aiControllerAttack;
  }

  /// <summary>
  /// Create npc, find random way to terrain block and adds it to controller.
  /// for spawn colonists own method used. 
  /// </summary>
  /// <param name="aiController"></param>
  /// <param name="aic"></param>
  /// <param name="asp"></param>
  /// <param name="aiPlayer"></param>
  /// <param name="terrainBlock"></param>
  /// <param name="timeStamp"></param>
  /// <param name="range"></param>
  /// <param name="isMelee"></param>
  /// <returns></returns>
  private static Npc CreateNpcForAttackController(AIControllerNpcAttack aiController, AINpcGroupCreateInfo aic,AINpcGroupSpawnInfo asp, AIPlayer aiPlayer, TerrainBlock terrainBlock, long timeStamp, int range, bool isMelee, bool isCaptive)
  {  
    TerrainBlock targetTerrainBlock = null;
    // Searches a target block within range of the spawn block; the npc is created on that found
    // block, not on terrainBlock itself.
    AIPathManager.SearchNewTargetTerrainPath(terrainBlock, ref targetTerrainBlock, aiPlayer.TPNL, range, null);

    //Do Specific TCI for all npcs
    
    if (isMelee)
    {
      //Two step is too less!
      NpcCreator.SCI_AddPreferValue(NpcAttributeManager.SKILL_TYPE.WEAPONS_MEELE, TRandom.Range( AIDifficultyManager.DIFF_MODIFIER_AIC_SKILLS ), true);
      // Melee npcs get a difficulty-based random melee skill preference and a fixed low 0.1 ranged
      // preference; their trait value is 1 divided by a difficulty-based random value.
      NpcCreator.SCI_AddPreferValue(NpcAttributeManager.SKILL_TYPE.WEAPONS_RANGE, 0.1f, true);
      NpcCreator.TCI_AddAIValuesMelee(1f/ TRandom.Range(AIDifficultyManager.DIFF_MODIFIER_AIC_TRAITS));
    }
    else
    { 
      // The ranged profile mirrors the melee one: random ranged skill, fixed 0.1 melee, ranged
      // trait value.
      NpcCreator.SCI_AddPreferValue(NpcAttributeManager.SKILL_TYPE.WEAPONS_RANGE, TRandom.Range(AIDifficultyManager.DIFF_MODIFIER_AIC_SKILLS), true);
      NpcCreator.SCI_AddPreferValue(NpcAttributeManager.SKILL_TYPE.WEAPONS_MEELE, 0.1f, true);
      NpcCreator.TCI_AddAIValuesRange(1f / TRandom.Range(AIDifficultyManager.DIFF_MODIFIER_AIC_TRAITS));
    }

    //Create Info for colonist create
    NpcCreator.AI_NPCCREATECLOTHESINFO = AINpcCreateManager.GetAINpcCreateClothesInfo(aic.AINpcCreateClothesInfoKS);
    // These static NpcCreator fields act as hidden inputs to CreateNpcFromAIPlayer. They are set
    // just before the call and set back to null right after it, so later npc creations elsewhere
    // don't pick up these clothes or the captive/default single create info.
    NpcCreator.AI_NPCSINGLECREATEINFO = isCaptive ? asp.AINpcSingleCreateInfoCaptive : asp.AINpcSingleCreateInfoDefault;


    Npc npc = MainManager.NpcManager.CreateNpcFromAIPlayer(aiPlayer, aiController, targetTerrainBlock, timeStamp);

    //Reset Info to default
    NpcCreator.AI_NPCSINGLECREATEINFO = null;
    NpcCreator.AI_NPCCREATECLOTHESINFO = null;

    // Links both ways: the npc points at the controller, and the controller's member list gets the
    // npc.
    npc.AIController = aiController;
    aiController.AddMember(npc);

    
    if (isMelee)
    {
      // Logs the level of the skill that the melee/ranged profile favoured above.
      Log.Writeln("SkillMelee: " + npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.WEAPONS_MEELE].Level);
    }
    else
    {
      Log.Writeln("SkillRange: " + npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.WEAPONS_RANGE].Level);
    }

    // Uses the spawn block passed in, not the found target block. When it is a registered start
    // map point, the npc turns at once to that point's look direction.
    if (AIMapPointStructureManager.AIMapPointsStart.ContainsKey( terrainBlock ))
    {
      npc.NpcMoveController.SetRotationInstant(AIMapPointStructureManager.AIMapPointsStart[terrainBlock].LookDirection);
    }

    return npc;
  }

  /// <summary>
  /// #NT
  /// Spawns set of fighting Npcs. Target will be calculated by prepareStrategy
  /// </summary>
  public static AIControllerNpcAttack NTTrySendAISpawnNpcAttackFromGroupServer( AIControllerNpcGroup aiControllerGroup, int aiPlayerIDTurnTo, int aiPlayerIDTarget, int itemEventID)
  {
    // Turns an existing npc group into an attack controller. Prepare and attack types come from
    // the group's own create info; the target block is null and a fixed destruction points value
    // is passed.
    AIPlayer aiPlayerTurnTo = AIPlayerManager.GetAIPlayer(aiPlayerIDTurnTo);
    AIPlayer aiPlayerTarget = AIPlayerManager.GetAIPlayer(aiPlayerIDTarget);

    //Get and set Strategy
    AIControllerNpcAttack.PREPARE_TYPE prepareType = AIControllerNpcAttack.PREPARE_TYPE.DEFAULT;
    AIControllerNpcAttack.ATTACK_TYPE attackType = AIControllerNpcAttack.ATTACK_TYPE.DEFAULT;
        
    //Get Attack Info from PSI and set npcsCount to spawn
    ItemAIEvent ate = AIEventManager.GetItemAIEventByID(itemEventID);
    AINpcGroupCreateInfo aic = aiControllerGroup.GetAIInfo();

    AINpcGroupAttackInfo attackInfo = AINpcCreateManager.GetAINpcGroupAttackInfo(aic.AINpcCreateAttackInfoKS);
    AIAT.AIC_CreateStrategyModifiersGroup(attackInfo, ref prepareType, ref attackType);

    AIControllerNpcAttack aiControllerAttack = NTSendAIConvertNpcGroupToNpcAttack(aiControllerGroup, null, (byte)prepareType, (byte)attackType, 0, aiPlayerIDTurnTo, aiPlayerIDTarget, 500);
          
    return aiControllerAttack;
  }

  private static AIControllerNpcAttack NTSendAIConvertNpcGroupToNpcAttack(AIControllerNpcGroup aiControllerGroup, TerrainBlock tTarget, byte prepareType, byte attackType, byte attackImmoType, int aiPlayerIDTurnTo, int aiPlayerIDTarget, float desturctionPoints)
  {
    // Carries the group's controller ID rather than its npcs, plus the seed and the server
    // identity ID for the client.
    NTS_AIConvertNpcGroupToNpcAttack nts = new NTS_AIConvertNpcGroupToNpcAttack();
    nts.TimeStamp = NTTimeManager.NTTimeGame;
    nts.AIControllerIDNpcGroup = aiControllerGroup.ID;
    nts.AIPlayerIDTurnTo = aiPlayerIDTurnTo;
    nts.AIPlayerIDTarget = aiPlayerIDTarget;
    nts.PrepareType = prepareType;
    nts.AttackType = attackType;
    nts.AttackImmoType = attackImmoType;
    nts.Seed = TRandom.GetRandomSeedNetwork();
    nts.NTIdentiyIDInitCLIENT = NTIdentityManager.GetNTIdentityID_SERVER();
    nts.TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(tTarget);
    nts.ObjectiveDestructionMaxPoints = desturctionPoints;

    // Applied locally, which converts the group and destroys it, before the packet goes out.
    AIControllerNpcAttack aiControllerAttack = NTAIConvertNpcGroupToNpcAttack(nts);
    NetworkAISpawnManager.SendAIConvertNpcGroupToNpcAttackServer(nts);
    return aiControllerAttack;
  }

  public static void NTAIConvertNpcGroupToNpcAttackClient(NTS_AIConvertNpcGroupToNpcAttack nts)
  {
    // The identity counter is set as for spawns, but a conversion sends no creation confirmation
    // back.
    NTIdentityManager.SetNTIdentityID_CLIENT(nts.NTIdentiyIDInitCLIENT);
    AIControllerBase aiControllerAttack = NTAIConvertNpcGroupToNpcAttack(nts);
    if (aiControllerAttack == null)
      return;
  }

  private static AIControllerNpcAttack NTAIConvertNpcGroupToNpcAttack(NTS_AIConvertNpcGroupToNpcAttack nts)
  {
    // The seed is set before conversion, and the same seed is also handed to ReAssignNpcOwner for
    // each npc.
    TRandom.SetRandomSeedNetwork(nts.Seed);
    TerrainBlock tTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget);
    AIControllerNpcGroup aiControllerGroup = GetAIControllerAs<AIControllerNpcGroup>(nts.AIControllerIDNpcGroup);
    AIControllerNpcAttack aiControllerAttack = ConvertNpcGroupToNpcAttack(aiControllerGroup, tTarget, nts.PrepareType, nts.AttackType, nts.AttackImmoType, nts.AIPlayerIDTurnTo, nts.AIPlayerIDTarget, nts.Seed, nts.TimeStamp);

    // Only DEFAULT starts a destruction objective here, aimed at the packet's target block.
    if (aiControllerAttack.PrepareType == AIControllerNpcAttack.PREPARE_TYPE.DEFAULT)
      aiControllerAttack.StartFromEventDestruction(tTarget, nts.ObjectiveDestructionMaxPoints);

    aiControllerGroup.Npcs.Clear();//Prevent TryRemove, because Attack controller takes all Npcs without changing ait
    // Runs after the clear above: NTAIDestroyGroup calls the group's Destroy and removes it from
    // aiControllersGroup, and by then the group no longer lists the npcs the attack controller has
    // taken over.
    NTAIDestroyGroup(aiControllerGroup, nts.TimeStamp);

    return aiControllerAttack;
  }

  /// <summary>
  /// Builds a new attack controller from the group's container, the index of the group's info and
  /// its ItemNpc. All npcs change owner first; in a second pass each joins the attack controller.
  /// The old group stays in aiControllersGroup, so callers have to remove it, as
  /// NTAIConvertNpcGroupToNpcAttack does.
  /// </summary>
  public static AIControllerNpcAttack ConvertNpcGroupToNpcAttack(AIControllerNpcGroup aiControllerGroup, TerrainBlock terrainBlock, byte prepareType, byte attackType, byte attackImmoType, int aiPlayerIDTurnTo, int aiPlayerIDTarget, int seed, long timeStamp)
  {
    AIPlayer aiPlayerTurnTo = AIPlayerManager.GetAIPlayer(aiPlayerIDTurnTo);
    AIPlayer aiPlayerTarget = AIPlayerManager.GetAIPlayer(aiPlayerIDTarget);

    AINpcGroupCreateInfoContainer aigc = aiControllerGroup.AINpcGroupCreateInfoContainer;
    AINpcGroupCreateInfo aic = aiControllerGroup.GetAIInfo();

    AINpcGroupAttackInfo attackInfo = AINpcCreateManager.GetAINpcGroupAttackInfo(aic.AINpcCreateAttackInfoKS);

    AIControllerNpcAttack aiControllerAttack = new AIControllerNpcAttack();
    aiControllerAttack.InitID(AIMainManager.GetNextAICONTROLLERID());
    aiControllerAttack.Init(aiPlayerTurnTo, aiPlayerTarget, aigc, aigc.AINpcGroupCreateInfos.IndexOf(aic), (AIControllerNpcAttack.PREPARE_TYPE)prepareType, (AIControllerNpcAttack.ATTACK_TYPE)attackType, (AIControllerNpcAttack.ATTACK_IMMO_TYPE)attackImmoType , aiControllerGroup.ItemNpc);


    
    foreach (Npc npc in aiControllerGroup.Npcs)
    {     
      // Every npc is handed to the turn-to player, with the shared seed and timestamp, before any
      // of them joins the new controller.
      MainManager.NpcManager.ReAssignNpcOwner(npc, aiPlayerIDTurnTo, seed, timeStamp);      
    }

    foreach (Npc npc in aiControllerGroup.Npcs)
    {
      npc.CreatureCombatController.SetCombatState(true);
      npc.AIController = aiControllerAttack;
      // The npc's link is switched without TryRemoveNpcFromAIController, so the old group still
      // lists it until its Npcs list is cleared.
      aiControllerAttack.AddMember(npc);
      npc.UpdateUI();
    }

    // Added to the attack list here, so after conversion the npcs live in the attack controller.
    aiControllersAttack.Add(aiControllerAttack);

    return aiControllerAttack;
  }

  public static AIControllerBase NTTrySendAISpawnNpcGroupServer(int aiPlayerIDThis, int aiPlayerIDTarget, AIControllerNpcGroup.TYPE type, int itemEventID)
  {
    // A gathering point is tried first, then an ordinary colonist spawn point; with neither, no
    // group is created.
    AIPlayer aiPlayerThis = AIPlayerManager.GetAIPlayer(aiPlayerIDThis);
    AIMF_Info aimf = AIMF.GetValidAIMapPointColonistSpawnGatheringPoint(aiPlayerThis.TPNL, aiPlayerIDTarget);
    if (aimf == null)
    { 
      Log.Writeln(Log.ATTSTS, "AIMF GP = null | Was not able to place npc group...");
    }

    if (aimf == null)
    {
     aimf = AIMF.GetValidAIMapPointColonistSpawn(aiPlayerThis.TPNL, aiPlayerIDTarget);
    }

    if (aimf == null)
    {
      Log.Writeln(Log.ATTSTS, "AIMF = null | Was not able to place npc group...");
      return null;
    }

    AIControllerBase aiC = NTSendSpawnNpcGroupAtTerrainBlock(aimf.TerrainBlockStart, aimf.TerrainBlockTarget, aiPlayerIDThis, aiPlayerIDTarget, type, itemEventID);
    // StartAfterInit runs only on this server path, after the local creation, and is given the
    // event and the target player; the client handler doesn't call it.
    if (aiC != null)
      ((AIControllerNpcGroup)aiC).StartAfterInit(aimf.TerrainBlockTarget, AIEventManager.GetItemAIEventByID(itemEventID), aiPlayerIDTarget);

    return aiC;
  }
  

  public static AIControllerBase NTSendSpawnNpcGroupAtTerrainBlock(TerrainBlock tStart, TerrainBlock tTarget, int aiPlayerIDThis, int aiPlayerIDTarget, AIControllerNpcGroup.TYPE type, int itemEventID)
  {
    // The group's start and target, its type and its event ID all travel in the packet, so the
    // client can rebuild the same group from it.
    NTS_AISpawnNpcGroup nts = new NTS_AISpawnNpcGroup();
    nts.TimeStamp = NTTimeManager.NTTimeGame;
    nts.AIPlayerIDThis = aiPlayerIDThis;
    nts.AIPlayerIDTarget = aiPlayerIDTarget;
    nts.Seed = TRandom.GetRandomSeedNetwork();
    nts.NTIdentiyIDInitCLIENT = NTIdentityManager.GetNTIdentityID_SERVER();
    nts.TerrainBlockStart = NTIdentityManager.GetTerrainBlockNTID(tStart);
    nts.TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(tTarget);
    nts.ItemCreatureID = 10;
    nts.Type = (byte)type;
    nts.ItemEventID = itemEventID;
        
    // The group is created locally first and the packet sent afterwards; the controller returned
    // may be null.
    AIControllerBase aiControllerGroup = NTAISpawnNpcGroup(nts);
    NetworkAISpawnManager.SendAISpawnNpcGroupServer(nts);
    return aiControllerGroup;
  }
  
  public static void NTAISpawnNpcGroupClient(NTS_AISpawnNpcGroup nts)
  {
    // Same order as the other spawns: identity counter first, creation next, and a confirmation of
    // every creature ID only when a controller came out.
    NTIdentityManager.SetNTIdentityID_CLIENT(nts.NTIdentiyIDInitCLIENT);
    AIControllerBase aiControllerGroup = NTAISpawnNpcGroup(nts);
    if (aiControllerGroup == null)
      return;
    NetworkAISpawnManager.SendAISpawnCreaturesFinishedClient(aiControllerGroup.GetCreatureInitIDList());
  }

  private static AIControllerBase NTAISpawnNpcGroup(NTS_AISpawnNpcGroup nts)
  {
    // The seed is set before creation; the packet block IDs are resolved here and corrected to
    // walkable blocks inside CreateNpcGroup.
    TRandom.SetRandomSeedNetwork(nts.Seed);
    AIControllerBase aiControllerBase = CreateNpcGroup(ItemDataBase.GetItemByID<ItemCreature>(nts.ItemCreatureID), NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockStart), NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget), nts.AIPlayerIDThis, nts.AIPlayerIDTarget, nts.TimeStamp, (AIControllerNpcGroup.TYPE)nts.Type, nts.ItemEventID, nts.Seed);
    return aiControllerBase;
  }

  /// <summary>
  /// Right npc count for player. If you attack other AIPlayer but got some actually npcsOnCall, new group will only have the number of traders&members
  /// </summary>
  /// <param name="asp"></param>
  /// <param name="aiPlayerIDTarget"></param>
  /// <param name="customCount"></param>
  /// <returns></returns>
  public static AINpcSpawnCountInfo CreateAINpcSpawnCountInfo(AINpcGroupSpawnInfo asp, int aiPlayerIDTarget, int customCount = -1)
  {
    // Both counts start at 1 and keep that value when the TV lookup finds nothing.
    // TV_AIPlayerNpcCount, TV_MembersCount and TV_TradersCount are read in parallel by index.
    // Example with counts [2,5,8] and members [1,2,3]: 1 npc → index 0 → 1 member; 9 → last → 3; 5
    // → index 1 → 2; 6 has no exact match → stays 1 member, 1 trader.
    int countMembers = 1;
    int countTraders = 1;

    //Limit npc count by player
    if (asp.IsUseTVForCount)
    {
      List<Npc> allNpcs = NpcManager.GetAllAliveNpcsOfOwner(aiPlayerIDTarget);
      // -1 means the target's living npcs are counted; any other value, such as a radio call's
      // NpcsCountOnCall, is used as the count directly.
      int npcCountAI = customCount == -1 ? allNpcs.Count : customCount;

      if (customCount != -1)
        Log.Writeln("Custom Count Used");

      if (npcCountAI < asp.TV_AIPlayerNpcCount[0])
      {
        countMembers = asp.TV_MembersCount[0];
        countTraders = asp.TV_TradersCount[0];
        Log.Writeln("ASP: before first taken");
      }
      else if (npcCountAI > asp.TV_AIPlayerNpcCount[asp.TV_AIPlayerNpcCount.Count - 1])
      { 
        countMembers = asp.TV_MembersCount[asp.TV_AIPlayerNpcCount.Count - 1];
        countTraders = asp.TV_TradersCount[asp.TV_AIPlayerNpcCount.Count - 1];
        Log.Writeln("ASP: after last taken");
      }
      else
      {
        // The loop doesn't break, so with duplicate counts in the list the last matching index
        // wins.
        for (int i = 0; i < asp.TV_AIPlayerNpcCount.Count; i++)
        {
          if (npcCountAI == asp.TV_AIPlayerNpcCount[i])
          {
            countMembers = asp.TV_MembersCount[i];
            countTraders = asp.TV_TradersCount[i];
            Log.Writeln("ASP: taken at " + i);          
          }
        }
      }
    }
    else
    {
      // Without TV limits the members are a random value from the default range and the traders
      // are the fixed default.
      countMembers = TRandom.Range(asp.MembersRangeDefault, true);
      countTraders = asp.TradersRangeDefault;
    }


   
    AINpcSpawnCountInfo npci = new AINpcSpawnCountInfo();

    npci.CountMembers = countMembers;
    npci.CountTraders = countTraders;
    return npci;
  }

  public static AIControllerBase CreateNpcGroup(ItemCreature item, TerrainBlock tStart, TerrainBlock tTarget, int aiPlayerIDThis, int aiPlayerIDTarget, long timeStamp, AIControllerNpcGroup.TYPE type, int itemEventID, int seed)
  {
    // The start is moved down to a walkable block; without one, null is returned and nothing is
    // added.
    tStart = TF.GetWalkableTerrainBlockInYMinus(tStart);
    if (tStart == null)
    {
      return null;
    }

    AIPlayer aiPlayerThis = AIPlayerManager.GetAIPlayer(aiPlayerIDThis);
    AIPlayer aiPlayerTarget = AIPlayerManager.GetAIPlayer(aiPlayerIDTarget);

    // The event is used without a null check, so itemEventID must name an existing event.
    ItemAIEvent aie = AIEventManager.GetItemAIEventByID(itemEventID);   
    AINpcGroupCreateInfoContainer aigc = AINpcCreateManager.GetAINpcGroupCreateInfoContainerByKey(aie.AIEventCreateGroupInfo.GroupKey);
    AINpcGroupCreateInfo agci = AINpcCreateManager.TryGetAINpcGroupCreateInfo(aigc, aiPlayerIDTarget);
    AINpcGroupSpawnInfo aspi = AINpcCreateManager.GetAINpcGroupSpawnInfo(agci.AINpcGroupSpawnInfoKS);
    AINpcGroupBehaviorInfo abi = AINpcCreateManager.GetAINpcGroupBehaviorInfo(agci.AINpcGroupBehaviorInfoKS);


    // When the event was called down by radio, that call's npc count replaces the live npc count
    // in the spawn count lookup.
    AIRadioMessageManager.AIPlayerRadioMessageInfo radioMessageInfo = AIRadioMessageManager.IsEventCallDonw(itemEventID, aiPlayerIDTarget);

    AINpcSpawnCountInfo aiSpawnCountInfo = CreateAINpcSpawnCountInfo(aspi, aiPlayerIDTarget, radioMessageInfo == null? -1 : radioMessageInfo.NpcsCountOnCall);
    
    AIControllerNpcGroup aiControllerGroup = new AIControllerNpcGroup();
    aiControllerGroup.InitID(AIMainManager.GetNextAICONTROLLERID());
    // Init gets the trader count and the seed; the interaction infos below read the controller's
    // CurrentSeed.
    aiControllerGroup.Init(aiPlayerThis, aiPlayerTarget, item, type, aigc, aigc.AINpcGroupCreateInfos.IndexOf(agci), aiSpawnCountInfo.CountTraders, seed);

    // A fixed equipment budget for group members, passed by ref like the attack path's points but
    // not clamped.
    int eqipValue = 2000;

    List<AITradeManager.AINpcGroupFullInteractInfo> aiiis = AITradeManager.CreateAINpcGroupInteractionInfos(agci, aiSpawnCountInfo.CountTraders, aiControllerGroup.CurrentSeed, radioMessageInfo);
    int countMembers = aiSpawnCountInfo.CountMembers;
    List<NpcCreator.NpcEquipmentCreateInfo> equips = NpcCreator.CreateAttackNpcs(AINpcCreateManager.GetAINpcCreateEquipInfo(agci.AINpcCreateEquipInfoKS), ref eqipValue);
    // Member i always spawns. If i has an interaction info, that info's captives spawn right after
    // member i, and if i has an equipment entry, member i gets that weapon. Example: 3 members,
    // infos with 1 and 2 captives, 1 equipment entry → 6 npcs, and only member 0 armed.
    for (int i = 0; i < countMembers; i++)
    {
      Npc npc = CreateNpcForGroupController(aiControllerGroup, agci,aspi, aiPlayerThis, tStart, tTarget, timeStamp, false);

      //Create Traders which are want to make a deal with target AIPlayer
      if (i < aiiis.Count)
      {
        //Create captive
        for (int j = 0; j < aiiis[i].CountCaptives; j++)
        {
          Npc npcCaptive = CreateNpcForGroupController(aiControllerGroup, agci, aspi, aiPlayerThis, tStart, tTarget, timeStamp, true);
          // Captive state is set after creation, with the same timestamp.
          npcCaptive.NpcStatusController.SetCaptive(true, timeStamp);          
        }
      }
      if (i < equips.Count)
      {
        NpcCreator.CreateWeaponRangeForNpc(npc, timeStamp, equips[i].ItemWeapon, equips[i].ItemBlock, equips[i].ItemAmmo);
      }      
    }

    //Create extra stuff for given initattackgroup
    foreach (Npc npc in aiControllerGroup.Npcs)
    {
      // Runs over every npc, captives included. Captives also get the temporary state machines
      // that NT_AIBuyNpcs removes again when they are bought.
      NpcCreator.CreateSEsForNpc(npc, agci.AINpcCreateSEChanceInfo, timeStamp);
      NpcCreator.CreateSchedulesForNpc(npc, agci.AINpcCreateScheduleInfo);
      NpcCreator.CreateSupplyBagForNpc(npc, AINpcCreateManager.GetAINpcCreateSupplyBagInfo(agci.AINpcCreateSupplyBagInfoKS));
      if (npc.NpcStatusController.IsCaptive())
      {
        NpcCreator.CreateSMsTemporaryForNpc(npc, abi.SMIDsCaptiveTemporary, timeStamp);
      }
    }
    
    // Relationships are registered once for the full group, captives included.
    AIRelationShipManager.AddNewNpcGroup(aiControllerGroup.Npcs, timeStamp);

    CreateAINpcSpawnCountInfo(aspi, aiPlayerIDTarget, radioMessageInfo == null ? -1 : radioMessageInfo.NpcsCountOnCall);

    // Listed only when fully built, so ID lookups cannot find a half-made group.
    aiControllersGroup.Add(aiControllerGroup);
    return aiControllerGroup;
  }

  private static Npc CreateNpcForGroupController(AIControllerNpcGroup aiController, AINpcGroupCreateInfo aic, AINpcGroupSpawnInfo asp, AIPlayer aiPlayer, TerrainBlock tStart, TerrainBlock tTarget, long timeStamp, bool isCaptive)
  {
    TerrainBlock targetTerrainBlock = null;
    // The npc is placed on a block found within range 4 of the start and then sent walking toward
    // the shared group target tTarget.
    AIPathManager.SearchNewTargetTerrainPath(tStart, ref targetTerrainBlock, aiPlayer.TPNL, 4, null);

    //Create Info for colonist create
    NpcCreator.AI_NPCCREATECLOTHESINFO = AINpcCreateManager.GetAINpcCreateClothesInfo(aic.AINpcCreateClothesInfoKS);
    // Same static-input pattern as CreateNpcForAttackController: captive or default create info is
    // set only around the creation call and reset right after it.
    NpcCreator.AI_NPCSINGLECREATEINFO = isCaptive ? asp.AINpcSingleCreateInfoCaptive : asp.AINpcSingleCreateInfoDefault;


    Npc npc = MainManager.NpcManager.CreateNpcFromAIPlayer(aiPlayer, aiController, targetTerrainBlock, timeStamp);

    //Reset Info to default
    NpcCreator.AI_NPCSINGLECREATEINFO = null;
    NpcCreator.AI_NPCCREATECLOTHESINFO = null;

    CreatureJobGoToTerrainBlock.CreateJobSelectInfoInstantWay(npc, tTarget, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, 2, timeStamp, CreatureJobGoToTerrainBlock.WAITTIME_DONOTHING);
    // The controller link and membership are set after the walk job is created.
    npc.AIController = aiController;
    aiController.AddMember(npc);
    return npc;
  }

  public static void NTAINpcGroupTurnHostileServer(AIControllerNpcGroup aiController)
  {   
    // The new owner ID is fixed, and the seed travels so that STATESET_AttackAndTurnHostile runs
    // with matching values on every side.
    NTS_AINpcGroupTurnHostile nts = new NTS_AINpcGroupTurnHostile();
    nts.TimeStamp = NTTimeManager.NTTimeGame;
    nts.AIConrollerID = aiController.ID;
    nts.AIPlayerIDNew = 103;
    nts.Seed = TRandom.GetRandomSeedNetwork();
    NTAINpcGroupTurnHostile(nts);
    NetworkAISpawnManager.SendAINpcGroupTurnHostileServer(nts);
  }

  public static void NTAINpcGroupTurnHostileClient(NTS_AINpcGroupTurnHostile nts)
  {
    NTAINpcGroupTurnHostile(nts);
  }

  private static void NTAINpcGroupTurnHostile(NTS_AINpcGroupTurnHostile nts)
  {
    // Does nothing if the ID no longer names a live npc group.
    AIControllerNpcGroup aiController = GetAIControllerAs<AIControllerNpcGroup>(nts.AIConrollerID);
    if (aiController == null)
      return;
    aiController.STATESET_AttackAndTurnHostile(nts);
  }

  /// <summary>
  /// Only npc.AIControllerMentalBreakDown is set, so any regular AIController the npc has stays in
  /// place next to the breakdown.
  /// </summary>
  public static AIControllerBase CreateNpcBreakDown(Npc npc, AIControllerNpcBreakDown.TYPE type, List<int> referencedIDs)
  { 
    AIControllerNpcBreakDown aiController = new AIControllerNpcBreakDown();
    aiController.InitID(AIMainManager.GetNextAICONTROLLERID());
    aiController.Init(npc, type, referencedIDs);
    npc.AIControllerMentalBreakDown = aiController;
    aiControllersBreakDown.Add(aiController);
    return aiController;
  }

  public static void RemoveNpcBreakDown(Npc npc)
  {
    // Only removes the controller from the list and clears the link; Destroy is not called.
    // Removing a null controller from the list just returns false.
    aiControllersBreakDown.Remove( npc.AIControllerMentalBreakDown );
    npc.AIControllerMentalBreakDown = null;
  }

  public static AIControllerNpcPlayerGroup CreateNpcPlayerGroup(List<Npc> npcsA, List<Npc> npcsB, AIControllerNpcPlayerGroup.TYPE type)
  {
    // A fresh controller ID is set before Init, and the new group is listed right after.
    AIControllerNpcPlayerGroup aiControllerGroup = new AIControllerNpcPlayerGroup();
    aiControllerGroup.InitID(AIMainManager.GetNextAICONTROLLERID());
    aiControllerGroup.Init(npcsA, npcsB, type);
    AINpcManager.aiControllersPlayerGroup.Add(aiControllerGroup);
    return aiControllerGroup;
  }

  public static void RemoveNpcPlayerGroup(AIControllerNpcPlayerGroup aiController)
  { 
    // List removal only; the controller's npcs keep whatever references they hold.
    aiControllersPlayerGroup.Remove(aiController);
  }

  //**************************
  // BUY SELL
  //**************************
  public static void NT_AIBuyNpcsServer(Npc npcAssigner, int aiPlayerIDYou, int aiPlayerIDTrader, AIControllerBase aiControllerTrader, List<Npc> npcs)
  {
    // The assigner's identity ID, the seed and every npc's identity ID go into the packet, so each
    // side can resolve them to its own objects.
    NTS_AIBuyNpcs nts = new NTS_AIBuyNpcs();
    nts.TimeStamp = NTTimeManager.NTTimeGame;
    nts.AIPlayerIDYou = aiPlayerIDYou;
    nts.AIPlayerIDTrader = aiPlayerIDTrader;
    nts.AIControllerIDTrader = aiControllerTrader.ID;
    nts.NTIdentityIDAssigner = NTIdentityManager.GetIDOfObject(npcAssigner);
    nts.Type = (int)ASSIGN_TYPE.BUY;
    nts.Seed = TRandom.GetRandomSeedNetwork();
    nts.NTIdentityIDsNpc = new int[npcs.Count];
    for (int i = 0; i < npcs.Count; i++)
    {
      nts.NTIdentityIDsNpc[i] = npcs[i].NTIdentity.ID;
    }
    
    NT_AIBuyNpcs(nts);
    NetworkAISpawnManager.SendAIBuyNpcsServer(nts);
  }

  public static void NT_AIBuyNpcsClient(NTS_AIBuyNpcs nts)
  {
    NT_AIBuyNpcs(nts);
  }

  private static void NT_AIBuyNpcs(NTS_AIBuyNpcs nts)
  {
    // The trader controller must be an npc group; its behavior info supplies the temporary captive
    // state machines to remove.
    AIControllerNpcGroup aiControllerGroup = GetAIControllerAs<AIControllerNpcGroup>(nts.AIControllerIDTrader);
    AINpcGroupCreateInfo agci = aiControllerGroup.GetAIInfo();
    AINpcGroupBehaviorInfo abi = AINpcCreateManager.GetAINpcGroupBehaviorInfo(agci.AINpcGroupBehaviorInfoKS);
    Npc npcAssigner = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDAssigner);
    
    for (int i= 0; i < nts.NTIdentityIDsNpc.Length; i++)
    { 
      Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDsNpc[i]);
      // The npc leaves its current controller first; on the server this can also destroy that
      // controller once it is empty.
      TryRemoveNpcFromAIController(npc, nts.TimeStamp);

      // The npc returned by the owner change is the one used for every later step in this loop.
      npc = MainManager.NpcManager.ReAssignNpcOwner(npc, nts.AIPlayerIDYou, nts.Seed, nts.TimeStamp);
      
      // Freed captives lose the temporary captive state machines before their captive flag is
      // cleared.
      if (npc.NpcStatusController.IsCaptive())
      {
        NpcCreator.RemoveSMsTemporaryForNpc(npc, abi.SMIDsCaptiveTemporary, nts.TimeStamp);
        npc.NpcStatusController.SetCaptive(false, nts.TimeStamp);
      }

      npc.NpcItemUseController.SupplyBagController.SetNull();

      //Restore original Schedule of Colonist
      npc.NpcStatusController.StatusScheduleController.SetHourTypes(npc.ItemCreature.PSICreatureStatusInfo.Schedules);
      // Runs after the creature's default schedule hours are restored, so trait schedule changes
      // are made on top of those hours.
      NpcTraitManager.TryMakeTraitSchedulesAfterReAssign(npc, nts.TimeStamp);

      // Mood and relationship reactions use the packet type, which the buy path always sets to
      // BUY.
      MoodFunctions.AddNewColonistRequestAnswerMood(npc, nts.AIPlayerIDYou, (ASSIGN_TYPE)nts.Type, nts.TimeStamp);
      AIRelationShipManager.TryMakeReassignNpcRSAction(npc, npcAssigner, (ASSIGN_TYPE)nts.Type, nts.TimeStamp);
      npc.UpdateUI();
    }    
  }

  /// <summary>
  /// Send Sell Npcs nts-Packet and sell given Npcs to Trader
  /// </summary>
  /// <param name="npcs"></param>
  public static void NT_AISellNpcsServer(int aiPlayerIDYou, int aiPlayerIDTrader, AIControllerBase aiControllerTrader, List<Npc> npcs)
  {
    // Unlike the buy packet, this one carries no seed and no assigner.
    NTS_AISellNpcs nts = new NTS_AISellNpcs();
    nts.TimeStamp = NTTimeManager.NTTimeGame;
    nts.AIPlayerIDYou = aiPlayerIDYou;
    nts.AIPlayerIDTrader = aiPlayerIDTrader;
    nts.AIControllerIDTrader = aiControllerTrader.ID;
    nts.Type = (int)ASSIGN_TYPE.SELL;
    nts.NTIdentityIDsNpc = new int[npcs.Count];
    for (int i = 0; i < npcs.Count; i++)
    {
      nts.NTIdentityIDsNpc[i] = npcs[i].NTIdentity.ID;
    }
    
    NT_AISellNpcs(nts);
    NetworkAISpawnManager.SendAISellNpcsServer(nts);
  }

  public static void NT_AISellNpcsClient(NTS_AISellNpcs nts)
  {
    NT_AISellNpcs(nts);
  }

  private static void NT_AISellNpcs(NTS_AISellNpcs nts)
  {
  }
  //*********************
  //REASSIGN
  //***********************
  /// <summary>
  /// Server sided command. Reassign npcs to another player.
  /// Sends data to clients.
  /// </summary>
  /// <param name="npcs"></param>
  public static int NT_AIReAssignNpcsOwnerServer(Npc npcAssigner, List<Npc> npcs, int newOwnerID, ASSIGN_TYPE assignType)
  {    
    // The type is sent as a byte here, and the assigner's identity goes along for the relationship
    // action.
    NTS_AIReAssignNpcsOwner nts = new NTS_AIReAssignNpcsOwner();
    nts.TimeStamp = NTTimeManager.NTTimeGame;
    nts.Seed = TRandom.GetRandomSeedNetwork();
    nts.NewOwnerID = newOwnerID;
    nts.NTIdentityIDsNpc = new int[npcs.Count];
    nts.NTIdentityIDAssigner = NTIdentityManager.GetIDOfObject(npcAssigner);
    nts.Type = (byte)assignType;
    for (int i = 0; i < npcs.Count; i++)
    {
      nts.NTIdentityIDsNpc[i] = npcs[i].NTIdentity.ID;
    }
    
    // Returns the joined skill value summed over the npcs; the client path throws the sum away.
    int skillPoolAdded = NT_AIReAssignNpcsOwner(nts);
    NetworkAISpawnManager.SendAIReAssignNpcsOwnerServer(nts);
    return skillPoolAdded;
  }

  public static void NT_AIReAssignNpcsOwnerClient(NTS_AIReAssignNpcsOwner nts)
  {
    NT_AIReAssignNpcsOwner(nts);
  }

  /// <summary>
  /// For each npc: leave the current controller, change owner, add a mood, add the colonist's
  /// SkillValueJoin, then the relationship action. Each ItemCreature must be an ItemColonist or the
  /// cast throws. Example: join values 3 and 5 → 8.
  /// </summary>
  public static int NT_AIReAssignNpcsOwner(NTS_AIReAssignNpcsOwner nts)
  {
    Npc npcAssigner = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDAssigner);
    int skillPoolAdded = 0;
    for (int i = 0; i < nts.NTIdentityIDsNpc.Length; i++)
    {
      ASSIGN_TYPE assintType = (ASSIGN_TYPE)nts.Type;
      Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDsNpc[i]);
      TryRemoveNpcFromAIController(npc, nts.TimeStamp);

      npc = MainManager.NpcManager.ReAssignNpcOwner(npc, nts.NewOwnerID, nts.Seed, nts.TimeStamp);      
      
      MoodFunctions.AddNewColonistRequestAnswerMood(npc, nts.NewOwnerID, assintType, nts.TimeStamp);
      skillPoolAdded += ((ItemColonist)npc.ItemCreature).SkillValueJoin;
      AIRelationShipManager.TryMakeReassignNpcRSAction(npc, npcAssigner, assintType, nts.TimeStamp);

    }
    return skillPoolAdded;
    
  }
  
  /// <summary>
  /// Wraps one creature into a list so it goes through the same packet path as a batch.
  /// </summary>
  public static void NT_AIDespawnCreatureServer(Creature creature, DESPAWN_TYPE despawnType)
  {
    List<Creature> creatures = new List<Creature>();
    creatures.Add(creature);
    NT_AIDespawnCreaturesServer(creatures, despawnType);
  }


  public static void NT_AIDespawnCreaturesServer(List<Creature> creatures, DESPAWN_TYPE despawnType)
  {
    // Only the despawn type and the creature identity IDs are sent; the same timestamp applies to
    // every creature.
    NTS_AIDespawnCreatures nts = new NTS_AIDespawnCreatures();
    nts.TimeStamp = NTTimeManager.NTTimeGame;
    nts.Type = (byte)despawnType;
    nts.NTIdentityIDsNpc = new int[creatures.Count];
    for (int i = 0; i < creatures.Count; i++)
    {
      nts.NTIdentityIDsNpc[i] = creatures[i].NTIdentity.ID;
    }
    
    NT_AIDespawnCreatures(nts);
    NetworkAISpawnManager.SendAIDespawnCreaturesServer(nts);
  }

  public static void NT_AIDespawnCreaturesClient(NTS_AIDespawnCreatures nts)
  {
    NT_AIDespawnCreatures(nts);
  }

  /// <summary>
  /// Public and shared by server and client. Each ID is resolved and the creature destroyed with
  /// the despawn type; LEAVED_MAP logs the creature's name first.
  /// </summary>
  public static void NT_AIDespawnCreatures(NTS_AIDespawnCreatures nts)
  {
    for (int i = 0; i < nts.NTIdentityIDsNpc.Length; i++)
    {
      Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDsNpc[i]);
      DESPAWN_TYPE despawnType = (DESPAWN_TYPE)nts.Type;

      if (despawnType == DESPAWN_TYPE.LEAVED_MAP)
        Log.Writeln(Log.INFO, Creature.TryGetFullNemeOfCreature(creature) + " leaved the world");

      MainManager.NpcManager.DestroyCreature(creature, nts.TimeStamp, despawnType);
    }
  }

}
