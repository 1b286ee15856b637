/*
 * Runs a creature's eating, table eating, substance, supply-bag, drinking, bed-feeding and
 * ground-food jobs as one state machine that moves from collecting an item, to walking to a
 * target, to a timed consume phase, and then to finished. Static search methods and
 * CheckNTSValidServer build an NTS_CreatureJobConsumeInit. CreateFromNTS turns that NTS into a
 * live job through ReInit, and Save/Load round-trip the same state. Server and client each advance
 * the states every tick, but only the server path applies the consume result and finishes the job.
 * Locks on item containers, table slots and the fed Npc are taken in ReInit or Load and released
 * again in FinishJob.
 */
using System;
using UnityEngine;

public class CreatureJobConsume : CreatureJob
{
  /// <summary>
  /// Default job info for eating; GetRightJobInfo picks this one for every type that is not a
  /// substance, drink or supply bag, including ANIMAL_FOOD_GROUND and FEED_IMMOBILIZED.
  /// </summary>
  public static JobInfo JobInfo = new JobInfo()
  {
    TypeJob = typeof (CreatureJobConsume),
    NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.EAT
  };
  /// <summary>
  /// Drink job info, shared by SUBSTANCE_STANDING, DRINKING_STANDING and, through
  /// SearchAnimalJobAI, by animal ground feeding.
  /// </summary>
  public static JobInfo JobInfoDrink = new JobInfo()
  {
    TypeJob = typeof (CreatureJobConsume),
    NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.DRINK
  };
  /// <summary>
  /// Supply-bag job info, used only for SUPPLYBAG_STANDING.
  /// </summary>
  public static JobInfo JobInfoSupplyBag = new JobInfo()
  {
    TypeJob = typeof (CreatureJobConsume),
    NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.SUPPLYBAG
  };
  /// <summary>
  /// Created only for item-based types (EAT_STANDING, EAT_TABLE, SUBSTANCE_STANDING,
  /// FEED_IMMOBILIZED); it stays null for supply-bag, drinking and ground-food jobs, and later code
  /// checks for null before use.
  /// </summary>
  public ItemContainerCollector ItemContainerCollector;
  /// <summary>
  /// FROM_COMBAT marks a job started while in combat: the Npc is flagged unarmed-in-combat for the
  /// job's duration, and the server validity check ignores combat.
  /// </summary>
  public CreatureJobConsume.CHECK_TYPE CheckType;
  public CreatureJobConsume.TYPE Type;
  public CreatureJobConsume.JOB_TYPE JobType;
  /// <summary>
  /// A fresh instance starts at the enum's first value, ITEMCONTAINER_COLLECTOR, which is the
  /// starting state for item-based types; ReInit moves the other types straight to GO_TO_TARGET.
  /// </summary>
  public CreatureJobConsume.PROGESSSTATE ProgressState;
  public ItemConsumable ItemConsumable;
  /// <summary>
  /// Holds the consume progress timer; it is the acting creature's own controller, except when
  /// feeding another Npc, where it is replaced by that Npc's status controller so the progress and
  /// the result apply to the fed Npc.
  /// </summary>
  public CreatureStatusController StatusControllerConsume;
  /// <summary>
  /// The table for EAT_TABLE jobs; whether it is null also decides the last byte argument passed
  /// when the consume result is applied.
  /// </summary>
  public BuildComponent BuildComponent;
  /// <summary>
  /// Read from the same identity field as BuildComponent, so only FEED_IMMOBILIZED jobs are
  /// expected to resolve it to an Npc.
  /// </summary>
  public Npc NpcToFeed;
  /// <summary>
  /// Index into the table's TableNpcSlots; it is only meaningful when BuildComponent is a
  /// BuildComponentTable.
  /// </summary>
  public int SlotIndex;

  /// <summary>
  /// Builds the live job from a validated NTS: it sets the job info, path and type fields, picks
  /// the status controller that will be consumed into, takes locks, and sets the consume duration
  /// before the first update runs.
  /// </summary>
  protected void ReInit(Creature creature, NTS_CreatureJobConsumeInit nts)
  {
    // The job info (and with it the icon type) depends on Type, so the raw byte is cast before
    // base initialisation, because the Type field is not set yet.
    base.ReInit(creature, this.GetRightJobInfo((CreatureJobConsume.TYPE) nts.Type));
    this.InitNTSAndPath(nts.NTS_NpcJobNpcInit);
    this.Type = (CreatureJobConsume.TYPE) nts.Type;
    this.CheckType = (CreatureJobConsume.CHECK_TYPE) nts.CheckType;
    this.JobType = (CreatureJobConsume.JOB_TYPE) nts.JobType;
    this.StatusControllerConsume = Creature.TryGetStatusControllerOfCreature(this.CurrentCreature);
    // NTIdentityIDBuildComponent carries either a table or a fed Npc id; it is looked up as an Npc
    // here and as a BuildComponent further down.
    this.NpcToFeed = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDBuildComponent);
    // Paired with the reset in FinishJob, so an Npc fed during combat counts as unarmed until the
    // job ends.
    if ((UnityEngine.Object) this.CurrentNpc != (UnityEngine.Object) null && this.CheckType == CreatureJobConsume.CHECK_TYPE.FROM_COMBAT)
      this.CurrentNpc.CreatureCombatController.SetIsUnArmedInCombatState(true);
    if ((UnityEngine.Object) this.NpcToFeed != (UnityEngine.Object) null)
    {
      this.StatusControllerConsume = this.NpcToFeed.NpcStatusController;
      // Locks the fed Npc's medicate progress under the acting creature, which makes
      // CheckNTSValidServer and CreateJobSelectInfoFeedImmobilized reject a second feeder with
      // LOCKED or a "used" message.
      this.NpcToFeed.NpcStatusController.TProgressLockMedicate.SetLockedNT((NetworkIdentityObject) this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);
    }
    // Types without an item get their consume time from the supply bag or the animal's food info
    // and skip item collection; they start walking at once.
    if (this.Type == CreatureJobConsume.TYPE.SUPPLYBAG_STANDING)
    {
      this.StatusControllerConsume.NTProgressControllerConsume.ReInit(this.CurrentNpc.NpcItemUseController.SupplyBagController.ConsumeTimeFood);
      this.ProgressState = CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET;
    }
    else if (this.Type == CreatureJobConsume.TYPE.DRINKING_STANDING)
    {
      this.StatusControllerConsume.NTProgressControllerConsume.ReInit(this.CurrentNpc.NpcItemUseController.SupplyBagController.ConsumeTimeDrink);
      this.ProgressState = CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET;
    }
    else if (this.Type == CreatureJobConsume.TYPE.ANIMAL_FOOD_GROUND)
    {
      // Assumes the creature's item is an ItemAnimal; only SearchAnimalJobAI creates this type.
      this.StatusControllerConsume.NTProgressControllerConsume.ReInit((this.CurrentCreature.ItemCreature as ItemAnimal).PSIAnimalFoodInfo.ConsumeTimeGround);
      this.ProgressState = CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET;
    }
    else
    {
      // Item-based types keep ProgressState at ITEMCONTAINER_COLLECTOR, so the Npc first fetches
      // the item before walking to where it eats.
      this.ItemContainerCollector = new ItemContainerCollector(nts.NTS_ItemContainerCollector);
      // Multi-locks the containers under this Npc so other search calls see them as in use
      // (IsMultiLocked or GetCountMultiLock in CreateJobSelectInfoStanding).
      this.ItemContainerCollector.SetMultiLockedNT((NetworkIdentityObject) this.CurrentNpc, true, this.CurrentNpc.NTIdentity.OwnerID);
      // The direct cast relies on CheckNTSValidServer having rejected containers whose item is not
      // an ItemConsumable; the consume duration is then taken from that item.
      this.ItemConsumable = (ItemConsumable) this.ItemContainerCollector.GetCurrentItemContainer().ItemSlot.ItemUnit.Item;
      this.StatusControllerConsume.NTProgressControllerConsume.ReInit(this.ItemConsumable.PSIConsume.ConsumeTime);
      this.BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
      this.SlotIndex = nts.SlotIndex;
      // Does nothing unless BuildComponent is a table, so standing and feeding jobs pass through
      // without a slot lock.
      this.TryLockSlot(true);
      JobInfo customJobSelectInfo = CreatureJobConsume.GetCustomJobSelectInfo(this.GetRightJobInfo(this.Type), this.ItemConsumable);
      // Only a custom item icon replaces the panel icon here; otherwise the icon stays as it is
      // after base initialisation.
      if (!customJobSelectInfo.IsCustom)
        return;
      this.CurrentNpc.UIIconWorkProgressPanelScript.SetIcon(customJobSelectInfo.SpriteValid, customJobSelectInfo.SpriteInvalid);
    }
  }

  /// <summary>
  /// Restores a saved job. Unlike ReInit, it does not set the consume duration; it reads back the
  /// progress already held by the status controller, and it sets the panel icon explicitly because
  /// no JobInfo-based setup runs here.
  /// </summary>
  public void Load(SaveCreatureJobConsume save)
  {
    this.ProgressState = save.ProgressState;
    this.CheckType = save.CheckType;
    this.Type = (CreatureJobConsume.TYPE) save.Type;
    this.JobType = (CreatureJobConsume.JOB_TYPE) save.JobType;
    this.StatusControllerConsume = Creature.TryGetStatusControllerOfCreature(this.CurrentCreature);
    this.SlotIndex = save.SlotIndex;
    // Save stores either the table id or the fed Npc id in BuildComponentID, so the same id is
    // tried as both types, as in ReInit.
    this.NpcToFeed = NTIdentityManager.GetObjectAs<Npc>(save.BuildComponentID);
    if ((UnityEngine.Object) this.NpcToFeed != (UnityEngine.Object) null)
    {
      this.StatusControllerConsume = this.NpcToFeed.NpcStatusController;
      this.NpcToFeed.NpcStatusController.TProgressLockMedicate.SetLockedNT((NetworkIdentityObject) this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);
    }
    if (this.Type == CreatureJobConsume.TYPE.SUPPLYBAG_STANDING)
    {
      this.CurrentNpc.UIIconWorkProgressPanelScript.SetIcon(MainManager.NpcJobManager.GetJobTypeInfo(CreatureJobConsume.JobInfoSupplyBag.NpcJobIconType).SpriteValid, MainManager.NpcJobManager.GetJobTypeInfo(CreatureJobConsume.JobInfoSupplyBag.NpcJobIconType).SpriteInvalid);
      // The progress bar is reopened only when the save was taken during the consume phase;
      // earlier states resume with the icon alone.
      if (this.ProgressState != CreatureJobConsume.PROGESSSTATE.CONSUME)
        return;
      this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue(this.StatusControllerConsume.NTProgressControllerConsume.GetProgressValue01());
    }
    else if (this.Type == CreatureJobConsume.TYPE.DRINKING_STANDING)
    {
      this.CurrentNpc.UIIconWorkProgressPanelScript.SetIcon(MainManager.NpcJobManager.GetJobTypeInfo(CreatureJobConsume.JobInfoDrink.NpcJobIconType).SpriteValid, MainManager.NpcJobManager.GetJobTypeInfo(CreatureJobConsume.JobInfoDrink.NpcJobIconType).SpriteInvalid);
      if (this.ProgressState != CreatureJobConsume.PROGESSSTATE.CONSUME)
        return;
      this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue(this.StatusControllerConsume.NTProgressControllerConsume.GetProgressValue01());
    }
    else
    {
      // Ground feeding has no container, item or icon to restore, so loading ends here.
      if (this.Type == CreatureJobConsume.TYPE.ANIMAL_FOOD_GROUND)
        return;
      this.ItemContainerCollector = new ItemContainerCollector();
      this.ItemContainerCollector.Load(save.SaveItemContainerCollector);
      this.ItemContainerCollector.SetMultiLockedNT((NetworkIdentityObject) this.CurrentNpc, true, this.CurrentNpc.NTIdentity.OwnerID);
      // ItemConsumableID is -1 in the save when there was no item.
      this.ItemConsumable = ItemDataBase.GetItemByID<ItemConsumable>(save.ItemConsumableID);
      this.BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(save.BuildComponentID);
      this.TryLockSlot(true);
      // The null check on CurrentNpc comes after SetMultiLockedNT and TryLockSlot have already
      // dereferenced it, so it only guards the icon and the item visuals.
      if ((UnityEngine.Object) this.CurrentNpc != (UnityEngine.Object) null)
      {
        JobInfo customJobSelectInfo = CreatureJobConsume.GetCustomJobSelectInfo(this.GetRightJobInfo(this.Type), this.ItemConsumable);
        if (customJobSelectInfo.IsCustom)
          this.CurrentNpc.UIIconWorkProgressPanelScript.SetIcon(customJobSelectInfo.SpriteValid, customJobSelectInfo.SpriteInvalid);
        else
          this.CurrentNpc.UIIconWorkProgressPanelScript.SetIcon(MainManager.NpcJobManager.GetJobTypeInfo(customJobSelectInfo.NpcJobIconType).SpriteValid, MainManager.NpcJobManager.GetJobTypeInfo(customJobSelectInfo.NpcJobIconType).SpriteInvalid);
        // During CONSUME the eaten item is shown on the table or as a substance, so the carried
        // item unit is hidden again after loading.
        if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.CONSUME && (this.Type == CreatureJobConsume.TYPE.SUBSTANCE_STANDING || this.Type == CreatureJobConsume.TYPE.EAT_TABLE))
          ItemFoodManager.TryMakeItemUnitTransportVisible(this.CurrentNpc, false);
      }
      if (this.ProgressState != CreatureJobConsume.PROGESSSTATE.CONSUME)
        return;
      this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue(this.StatusControllerConsume.NTProgressControllerConsume.GetProgressValue01());
    }
  }

  /// <summary>
  /// Locks or unlocks this Npc's seat slot on a table; it is a no-op for a null or non-table
  /// BuildComponent. SlotIndex must be within TableNpcSlots.
  /// </summary>
  private void TryLockSlot(bool value)
  {
    if (!((UnityEngine.Object) this.BuildComponent != (UnityEngine.Object) null) || !(this.BuildComponent is BuildComponentTable buildComponent))
      return;
    buildComponent.TableSlotController.TableNpcSlots[this.SlotIndex].ProgressLockInNpcProgress.SetLockedNT((NetworkIdentityObject) this.CurrentNpc, value, this.CurrentNpc.NTIdentity.OwnerID);
  }

  /// <summary>
  /// Maps a type to one of the three static job infos, e.g. SUBSTANCE_STANDING -&gt; JobInfoDrink,
  /// SUPPLYBAG_STANDING -&gt; JobInfoSupplyBag, EAT_TABLE -&gt; JobInfo.
  /// </summary>
  private JobInfo GetRightJobInfo(CreatureJobConsume.TYPE type)
  {
    if (type == CreatureJobConsume.TYPE.SUBSTANCE_STANDING || type == CreatureJobConsume.TYPE.DRINKING_STANDING)
      return CreatureJobConsume.JobInfoDrink;
    return type == CreatureJobConsume.TYPE.SUPPLYBAG_STANDING ? CreatureJobConsume.JobInfoSupplyBag : CreatureJobConsume.JobInfo;
  }

  /// <summary>
  /// Returns a custom copy carrying the item's own icon sprites when the item defines a valid
  /// sprite; otherwise it returns the given job info unchanged. A null item also yields the
  /// original.
  /// </summary>
  private static JobInfo GetCustomJobSelectInfo(
    JobInfo jobInfo,
    ItemConsumable ItemConsumable)
  {
    return ItemConsumable != null && (UnityEngine.Object) ItemConsumable.PSIJobIconInfo.SpriteValid != (UnityEngine.Object) null ? jobInfo.GetCustomCopy(ItemConsumable.PSIJobIconInfo.SpriteValid, ItemConsumable.PSIJobIconInfo.SpriteInvalid) : jobInfo;
  }

  /// <summary>
  /// Builds the status text from Type and ProgressState. Each state picks a numbered language key,
  /// and item types insert the item title. FINISHED, and any type or state not matched, fall back
  /// to the base description; for example EAT_TABLE in GO_TO_TARGET uses
  /// "creature_doing_consume_food_table_default01".
  /// </summary>
  public override string GetDescriptionFromJob()
  {
    // An invalid client copy of the job has no description at all, so null is returned rather than
    // the base text.
    if (this.IsClientInvalid)
      return (string) null;
    // The ignore-forbid suffix is possible only for jobs with a collector, since
    // SearchNpcJobServer sets IsIgnoreForbid on the collector.
    bool isForbidIgnored = this.ItemContainerCollector != null && this.ItemContainerCollector.IsIgnoreForbid;
    if (this.Type == CreatureJobConsume.TYPE.EAT_STANDING)
    {
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_consume_food_default00", new string[1]
        {
          this.ItemConsumable.PSIItem.Title
        }) + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_consume_food_default01", new string[1]
        {
          this.ItemConsumable.PSIItem.Title
        }) + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.CONSUME)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_consume_food_default02", new string[1]
        {
          this.ItemConsumable.PSIItem.Title
        }) + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
    }
    else if (this.Type == CreatureJobConsume.TYPE.EAT_TABLE)
    {
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_consume_food_table_default00", new string[1]
        {
          this.ItemConsumable.PSIItem.Title
        }) + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_consume_food_table_default01", new string[1]
        {
          this.ItemConsumable.PSIItem.Title
        }) + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.CONSUME)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_consume_food_table_default02", new string[1]
        {
          this.ItemConsumable.PSIItem.Title
        }) + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
    }
    else if (this.Type == CreatureJobConsume.TYPE.SUBSTANCE_STANDING)
    {
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_consume_consume_default00", new string[1]
        {
          this.ItemConsumable.PSIItem.Title
        }) + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_consume_consume_default01", new string[1]
        {
          this.ItemConsumable.PSIItem.Title
        }) + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.CONSUME)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_consume_consume_default02", new string[1]
        {
          this.ItemConsumable.PSIItem.Title
        }) + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
    }
    else if (this.Type == CreatureJobConsume.TYPE.SUPPLYBAG_STANDING)
    {
      // ReInit starts supply-bag and drinking jobs at GO_TO_TARGET, so the collector state has
      // only a placeholder text.
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        return "-";
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET)
        return LanguageManager.GetEntry("creature_doing_consume_supplybag_default00");
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.CONSUME)
        return LanguageManager.GetEntry("creature_doing_consume_supplybag_default01");
    }
    else if (this.Type == CreatureJobConsume.TYPE.DRINKING_STANDING)
    {
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        return "-";
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET)
        return LanguageManager.GetEntry("creature_doing_consume_drink_default00") + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.CONSUME)
        return LanguageManager.GetEntry("creature_doing_consume_drink_default01") + (isForbidIgnored ? JobSelectInfo.MSG_D_IGNORE_FORBID : string.Empty);
    }
    else if (this.Type == CreatureJobConsume.TYPE.FEED_IMMOBILIZED)
    {
      // Feeding texts name both the fed Npc and the item and never add the ignore-forbid suffix.
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_feed_default00", new string[2]
        {
          this.NpcToFeed.CreatureControlInfo.FirstName,
          this.ItemConsumable.PSIItem.Title
        });
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_feed_default01", new string[2]
        {
          this.NpcToFeed.CreatureControlInfo.FirstName,
          this.ItemConsumable.PSIItem.Title
        });
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.CONSUME)
        return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_feed_default02", new string[2]
        {
          this.NpcToFeed.CreatureControlInfo.FirstName,
          this.ItemConsumable.PSIItem.Title
        });
    }
    else if (this.Type == CreatureJobConsume.TYPE.ANIMAL_FOOD_GROUND)
    {
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        return LanguageManager.GetEntry("creature_doing_animal_food_ground_default00");
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET)
        return LanguageManager.GetEntry("creature_doing_animal_food_ground_default01");
      if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.CONSUME)
        return LanguageManager.GetEntry("creature_doing_animal_food_ground_default02");
    }
    // Reached for FINISHED and for any state or type not handled above.
    return base.GetDescriptionFromJob();
  }

  /// <summary>
  /// Base update first, then this job's state machine.
  /// </summary>
  public override void UpdateJobServer()
  {
    base.UpdateJobServer();
    this.UpdateServerTable();
  }

  public override void UpdateJobClient()
  {
    base.UpdateJobClient();
    // Invalid client jobs stop after the base update and never advance local states.
    if (this.CheckClientInvalid())
      return;
    this.UpdateClientTable();
  }

  /// <summary>
  /// The three state blocks run in sequence within one call, so a state that turns ready falls into
  /// the next block on the same tick. For example, the collector reports IS_READY, the state
  /// becomes GO_TO_TARGET, and pathing is already updated in this same call.
  /// </summary>
  private void UpdateServerTable()
  {
    // Break-up checks finish the job themselves; returning avoids touching a job that has just
    // ended.
    if (this.CheckJobBreakUpServer())
      return;
    if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
    {
      JobBase.STATUS_PROGRESSSTATE npcJobServer = this.UpdateNpcJobItemContainerCollectorServer(this.ItemContainerCollector, true);
      // IS_INVALID stops this tick. Any other non-ready result leaves the state as it is, and the
      // later blocks do not match.
      if (npcJobServer == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
        return;
      if (npcJobServer == JobBase.STATUS_PROGRESSSTATE.IS_READY)
        this.ProgressState = CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET;
    }
    if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET)
    {
      // Table eaters path to the table through the build-component action; every other type walks
      // to its chosen terrain block.
      JobBase.STATUS_PROGRESSSTATE STATUS_PROGRESSSTATE = this.Type != CreatureJobConsume.TYPE.EAT_TABLE ? this.UpdateNpcJobGoingToTerrainBlock() : this.UpdateNpcJobBuildComponentNpcJobServer(this.BuildComponent, JobBase.BUILDCOMPONENT_ACTION_TYPE.DO);
      if (STATUS_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
        return;
      if (STATUS_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_READY)
      {
        // Registers this consume timer with NpcAttributeManager under the status controller's
        // identity; FinishJob removes the registration if the job ends before FINISHED.
        NpcAttributeManager.NTProgressControllerAddWorkerServer(this.StatusControllerConsume.GetNTIdentity().ID, this.StatusControllerConsume.NTProgressControllerConsume, NpcAttributeManager.NTP_OBJECTTYPE.CONSUME);
        if ((UnityEngine.Object) this.CurrentNpc != (UnityEngine.Object) null)
          this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue(this.StatusControllerConsume.NTProgressControllerConsume.GetProgressValue01());
        // Starts the per-type visuals at the moment consumption begins. FinishJob calls the same
        // spawn helpers with false to undo them.
        if (this.Type == CreatureJobConsume.TYPE.EAT_TABLE)
          ItemFoodManager.TrySpawnFoodOnTable(this.CurrentNpc, this.BuildComponent, this.ItemConsumable, this.SlotIndex, this.TerrainPathNavigator.EndRotationY);
        else if (this.Type == CreatureJobConsume.TYPE.SUBSTANCE_STANDING)
          ItemFoodManager.TrySpawnItemSubstance(this.CurrentNpc, this.ItemConsumable);
        else if (this.Type == CreatureJobConsume.TYPE.SUPPLYBAG_STANDING)
          this.CurrentNpc.NpcEffectController.Play((this.CurrentNpc.ItemCreature as ItemColonist).PSIToolEffectInfoSupplyBag);
        else if (this.Type == CreatureJobConsume.TYPE.DRINKING_STANDING)
          this.CurrentNpc.NpcEffectController.Play((this.CurrentNpc.ItemCreature as ItemColonist).PSIToolEffectInfoDrink);
        else if (this.Type == CreatureJobConsume.TYPE.ANIMAL_FOOD_GROUND)
          this.TrySetAnimalAnimationState(true);
        this.ProgressState = CreatureJobConsume.PROGESSSTATE.CONSUME;
      }
    }
    if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.CONSUME)
    {
      if ((UnityEngine.Object) this.CurrentNpc != (UnityEngine.Object) null)
      {
        // The consume rate comes from the Npc's or the animal's consume speed attribute, applied
        // to game time; only Npcs show a fill bar.
        this.CurrentNpc.NpcAttributeController.NpcAttributeSpeedConsume.UpdateProgressServer(this.StatusControllerConsume.NTProgressControllerConsume, NTTimeManager.NTTimeGame);
        this.CurrentNpc.UIIconWorkProgressPanelScript.SetFillAmount(this.StatusControllerConsume.NTProgressControllerConsume.GetProgressValue01());
      }
      else if ((UnityEngine.Object) this.CurrentAnimal != (UnityEngine.Object) null)
        this.CurrentAnimal.AnimalAttributeController.NpcAttributeSpeedConsume.UpdateProgressServer(this.StatusControllerConsume.NTProgressControllerConsume, NTTimeManager.NTTimeGame);
      // When the timer completes, the result is applied once to StatusControllerConsume. Supply
      // bag, drink and ground food pass a fixed value with no item, while item types pass the item
      // and 0. The last byte is 1 when there is no table.
      if (this.StatusControllerConsume.NTProgressControllerConsume.IsFinished())
      {
        if ((UnityEngine.Object) this.CurrentNpc != (UnityEngine.Object) null)
          this.CurrentNpc.NpcItemUseController.Clear();
        if (this.Type == CreatureJobConsume.TYPE.SUPPLYBAG_STANDING)
          StatusManager.NTSEConsumeControllerUpdateServer(this.StatusControllerConsume, (Item) null, true, false, false, this.CurrentNpc.NpcItemUseController.SupplyBagController.ConsumeValueFood, this.BuildComponent == (UnityEngine.Object) null ? (byte) 1 : (byte) 0);
        else if (this.Type == CreatureJobConsume.TYPE.DRINKING_STANDING)
          StatusManager.NTSEConsumeControllerUpdateServer(this.StatusControllerConsume, (Item) null, false, true, false, this.CurrentNpc.NpcItemUseController.SupplyBagController.ConsumeValueDrink, this.BuildComponent == (UnityEngine.Object) null ? (byte) 1 : (byte) 0);
        else if (this.Type == CreatureJobConsume.TYPE.FEED_IMMOBILIZED)
          StatusManager.NTSEConsumeControllerUpdateServer(this.StatusControllerConsume, (Item) this.ItemConsumable, false, false, false, 0.0f, this.BuildComponent == (UnityEngine.Object) null ? (byte) 1 : (byte) 0);
        else if (this.Type == CreatureJobConsume.TYPE.ANIMAL_FOOD_GROUND)
          StatusManager.NTSEConsumeControllerUpdateServer(this.StatusControllerConsume, (Item) null, true, false, true, (this.CurrentCreature.ItemCreature as ItemAnimal).PSIAnimalFoodInfo.ConsumeValueGround, this.BuildComponent == (UnityEngine.Object) null ? (byte) 1 : (byte) 0);
        else
          StatusManager.NTSEConsumeControllerUpdateServer(this.StatusControllerConsume, (Item) this.ItemConsumable, false, false, false, 0.0f, this.BuildComponent == (UnityEngine.Object) null ? (byte) 1 : (byte) 0);
        // Setting FINISHED here also tells FinishJob not to remove the progress worker.
        this.ProgressState = CreatureJobConsume.PROGESSSTATE.FINISHED;
      }
    }
    // Finishing is retried every tick until it succeeds: a dead Npc, or a creature that is neither
    // Npc nor animal, stays in FINISHED without calling FinishJobServer.
    if (this.ProgressState != CreatureJobConsume.PROGESSSTATE.FINISHED)
      return;
    if ((UnityEngine.Object) this.CurrentNpc != (UnityEngine.Object) null)
    {
      if (!this.CurrentNpc.NpcStatusController.IsAlive())
        return;
      NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
    }
    else
    {
      if (!((UnityEngine.Object) this.CurrentAnimal != (UnityEngine.Object) null))
        return;
      NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
    }
  }

  /// <summary>
  /// Ends the job on the server before any state work when its inputs have gone away. Checks run in
  /// order and stop at the first hit, each with its own finish reason, and each hit returns true.
  /// </summary>
  private bool CheckJobBreakUpServer()
  {
    // Only eating types are broken up here on a CheckServerAlreadyValid hit; other item types are
    // still caught by CheckIfJobAlreadyValidServer.
    if ((this.Type == CreatureJobConsume.TYPE.EAT_TABLE || this.Type == CreatureJobConsume.TYPE.EAT_STANDING) && this.ItemContainerCollector != null && this.ItemContainerCollector.CheckServerAlreadyValid())
    {
      NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_ITEMCONTAINER_DESTROYED);
      return true;
    }
    // The fed Npc must still exist, be immobilized, lie in a bed slot and be hungry while
    // immobilized, the same conditions CheckNTSValidServer required at the start.
    if (this.Type == CreatureJobConsume.TYPE.FEED_IMMOBILIZED)
    {
      if ((UnityEngine.Object) this.NpcToFeed == (UnityEngine.Object) null)
      {
        NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_OBJECTNULL);
        return true;
      }
      if (!this.NpcToFeed.NpcStatusController.IsImmobilized())
      {
        NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_ISNOTIMMOBOLIZED);
        return true;
      }
      if (this.NpcToFeed.NpcStatusController.BedNpcSlotCurrent == null)
      {
        NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_MEDICATE_NOT_IN_BED);
        return true;
      }
      if (!this.NpcToFeed.NpcStatusController.StatusFoodController.IsHungryImmobilized())
      {
        NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_MEDICATE_NOT_IN_BED);
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Client mirror of UpdateServerTable. It advances the same states and visuals for smooth
  /// display, but it has no break-up checks, does not register the worker, and never applies the
  /// result or finishes the job.
  /// </summary>
  private void UpdateClientTable()
  {
    if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
    {
      JobBase.STATUS_PROGRESSSTATE containerCollectorClient = this.UpdateNpcJobItemContainerCollectorClient(this.ItemContainerCollector, true);
      if (containerCollectorClient == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
        return;
      if (containerCollectorClient == JobBase.STATUS_PROGRESSSTATE.IS_READY)
        this.ProgressState = CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET;
    }
    if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.GO_TO_TARGET)
    {
      // Uses the client variant of the build-component path update for tables.
      JobBase.STATUS_PROGRESSSTATE STATUS_PROGRESSSTATE = this.Type != CreatureJobConsume.TYPE.EAT_TABLE ? this.UpdateNpcJobGoingToTerrainBlock() : this.UpdateNpcJobBuildComponentNpcJobClient(this.BuildComponent, JobBase.BUILDCOMPONENT_ACTION_TYPE.DO);
      if (STATUS_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
        return;
      if (STATUS_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_READY)
      {
        if ((UnityEngine.Object) this.CurrentNpc != (UnityEngine.Object) null)
          this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue(this.StatusControllerConsume.NTProgressControllerConsume.GetProgressValue01());
        if (this.Type == CreatureJobConsume.TYPE.EAT_TABLE)
          ItemFoodManager.TrySpawnFoodOnTable(this.CurrentNpc, this.BuildComponent, this.ItemConsumable, this.SlotIndex, this.TerrainPathNavigator.EndRotationY);
        else if (this.Type == CreatureJobConsume.TYPE.SUBSTANCE_STANDING)
          ItemFoodManager.TrySpawnItemSubstance(this.CurrentNpc, this.ItemConsumable);
        else if (this.Type == CreatureJobConsume.TYPE.SUPPLYBAG_STANDING)
          this.CurrentNpc.NpcEffectController.Play((this.CurrentNpc.ItemCreature as ItemColonist).PSIToolEffectInfoSupplyBag);
        else if (this.Type == CreatureJobConsume.TYPE.DRINKING_STANDING)
          this.CurrentNpc.NpcEffectController.Play((this.CurrentNpc.ItemCreature as ItemColonist).PSIToolEffectInfoDrink);
        else if (this.Type == CreatureJobConsume.TYPE.ANIMAL_FOOD_GROUND)
          this.TrySetAnimalAnimationState(true);
        this.ProgressState = CreatureJobConsume.PROGESSSTATE.CONSUME;
      }
    }
    if (this.ProgressState == CreatureJobConsume.PROGESSSTATE.CONSUME)
    {
      if ((UnityEngine.Object) this.CurrentNpc != (UnityEngine.Object) null)
      {
        this.CurrentNpc.NpcAttributeController.NpcAttributeSpeedConsume.UpdateProgressClient(this.StatusControllerConsume.NTProgressControllerConsume, NTTimeManager.NTTimeGame);
        this.CurrentNpc.UIIconWorkProgressPanelScript.SetFillAmount(this.StatusControllerConsume.NTProgressControllerConsume.GetProgressValue01());
      }
      else if ((UnityEngine.Object) this.CurrentAnimal != (UnityEngine.Object) null)
        this.CurrentAnimal.AnimalAttributeController.NpcAttributeSpeedConsume.UpdateProgressClient(this.StatusControllerConsume.NTProgressControllerConsume, NTTimeManager.NTTimeGame);
    }
  }

  /// <summary>
  /// Adds this job's own IsClientInvalid flag to the base check, so UpdateJobClient can bail out
  /// early.
  /// </summary>
  protected override bool CheckClientInvalid()
  {
    return this.IsClientInvalid || base.CheckClientInvalid();
  }

  /// <summary>
  /// Toggles the animal's food animation on index 0; it is a no-op when the creature is not an
  /// animal.
  /// </summary>
  private void TrySetAnimalAnimationState(bool value)
  {
    if (!((UnityEngine.Object) this.CurrentAnimal != (UnityEngine.Object) null))
      return;
    this.CurrentAnimal.AnimalAnimationContoller.SetFood(0, value);
  }

  /// <summary>
  /// Returns null while the job can continue; otherwise it returns the reason to end it. A
  /// collector check failure takes priority over a destroyed table.
  /// </summary>
  public override JobFinishReason CheckIfJobAlreadyValidServer()
  {
    if (this.ItemContainerCollector != null && this.ItemContainerCollector.CheckServerAlreadyValid())
      return JobBase.JOB_FINISHREASON_ITEMCONTAINER_DESTROYED;
    return this.Type == CreatureJobConsume.TYPE.EAT_TABLE && BMF.IsBCDestroyed(this.BuildComponent) ? JobBase.JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED : (JobFinishReason) null;
  }

  /// <summary>
  /// Cleans up after the base finish: it closes the progress panel, drops any carried container,
  /// unregisters an unfinished timer on the server, lifts the combat flag, and releases the locks
  /// and visuals that belong to the job's type.
  /// </summary>
  public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
  {
    base.FinishJob(npcJobFinishReason, nextJob);
    if ((UnityEngine.Object) this.CurrentNpc != (UnityEngine.Object) null)
    {
      this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitFalse();
      this.CurrentNpc.NpcItemUseController.DropDownItemContainer();
    }
    // This is always the acting creature's own controller, even for feeding jobs, so
    // ResetFoodTimeFromJobEnd below applies to the worker and not to the fed Npc.
    CreatureStatusController creatureJob = Creature.TryGetStatusControllerOfCreature(this.CurrentCreature);
    // A job cut short before FINISHED still has its worker registered with NpcAttributeManager;
    // only the server removes it.
    if (this.ProgressState != CreatureJobConsume.PROGESSSTATE.FINISHED && NTSettings.IsServer())
      NpcAttributeManager.NTProgressControllerRemoveWorkerServer(this.StatusControllerConsume.GetNTIdentity().ID, this.StatusControllerConsume.NTProgressControllerConsume, NpcAttributeManager.NTP_OBJECTTYPE.CONSUME);
    if ((UnityEngine.Object) this.CurrentNpc != (UnityEngine.Object) null && this.CheckType == CreatureJobConsume.CHECK_TYPE.FROM_COMBAT)
      this.CurrentNpc.CreatureCombatController.SetIsUnArmedInCombatState(false);
    // Ground feeding and supply-bag/drink jobs have no container, slot or fed-Npc locks to
    // release.
    if (this.Type == CreatureJobConsume.TYPE.ANIMAL_FOOD_GROUND)
    {
      this.TrySetAnimalAnimationState(false);
      creatureJob.StatusWantController.ResetFoodTimeFromJobEnd();
    }
    else if (this.Type == CreatureJobConsume.TYPE.SUPPLYBAG_STANDING || this.Type == CreatureJobConsume.TYPE.DRINKING_STANDING)
    {
      this.CurrentNpc.NpcEffectController.Stop();
      creatureJob.StatusWantController.ResetFoodTimeFromJobEnd();
    }
    else
    {
      // Item types release everything ReInit or Load locked. The spawn helpers are called with
      // false to remove food from the table or a substance from the Npc, whichever was spawned.
      if ((UnityEngine.Object) this.NpcToFeed != (UnityEngine.Object) null)
        this.NpcToFeed.NpcStatusController.TProgressLockMedicate.SetLockedNT((NetworkIdentityObject) this.CurrentCreature, false, this.CurrentCreature.NTIdentity.OwnerID);
      this.ItemContainerCollector.SetMultiLockedNT((NetworkIdentityObject) this.CurrentNpc, false, this.CurrentNpc.NTIdentity.OwnerID);
      this.TryLockSlot(false);
      ItemFoodManager.TrySpawnFoodOnTable(this.CurrentNpc, this.BuildComponent, this.ItemConsumable, this.SlotIndex, this.TerrainPathNavigator.EndRotationY, false);
      ItemFoodManager.TrySpawnItemSubstance(this.CurrentNpc, this.ItemConsumable, false);
      creatureJob.StatusWantController.ResetFoodTimeFromJobEnd();
    }
  }

  /// <summary>
  /// The previous job is replaced with null, using the finish reason carried in the NTS, before the
  /// new job is built with ReInit and installed, so the new job's locks are taken only after the
  /// old job has been handed its finish.
  /// </summary>
  public static CreatureJobConsume CreateFromNTS(NTS_CreatureJobConsumeInit nts)
  {
    Creature objectAs = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
    CreatureJobController creatureJobController = Creature.TryGetCreatureJobController(objectAs);
    creatureJobController.SetNewNpcJob((JobBase) null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));
    CreatureJobConsume creatureJobConsume = new CreatureJobConsume();
    creatureJobConsume.ReInit(objectAs, nts);
    creatureJobController.SetNewNpcJob((JobBase) creatureJobConsume, (JobFinishReason) null);
    return creatureJobConsume;
  }

  /// <summary>
  /// Server-side validation of a requested job. It checks the creature, the path and the
  /// type-specific targets, and on success it rebuilds nts from server objects through CreateNTS so
  /// only re-derived fields survive. JobType is kept only for feeding. invalid is set by the JVF
  /// checks or to LOCKED here; some false returns leave it as it was.
  /// </summary>
  public static bool CheckNTSValidServer(
    ref NTS_CreatureJobConsumeInit nts,
    ref JVF.INVALID invalid,
    int ownerID)
  {
    Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
    BuildComponent objectAs1 = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
    Npc objectAs2 = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDBuildComponent);
    CreatureJobConsume.CHECK_TYPE checkType = (CreatureJobConsume.CHECK_TYPE) nts.CheckType;
    CreatureJobConsume.TYPE type = (CreatureJobConsume.TYPE) nts.Type;
    CreatureJobConsume.JOB_TYPE jobType = (CreatureJobConsume.JOB_TYPE) nts.JobType;
    // FROM_COMBAT requests skip the combat restriction that NORMAL requests must pass.
    if (checkType == CreatureJobConsume.CHECK_TYPE.NORMAL)
    {
      if (!JVF.CheckCreatureGeneralValid(creature, ownerID, nts.GetType(), ref invalid, false))
        return false;
    }
    else if (!JVF.CheckCreatureGeneralValidIgnoreCombat(creature, ownerID, nts.GetType(), ref invalid, false))
      return false;
    // The requested path must be valid for this creature's move controller before any
    // type-specific checks run.
    if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, Creature.TryGetMoveControllerOfCreature(creature).TPNL, ref invalid))
      return false;
    if (type == CreatureJobConsume.TYPE.ANIMAL_FOOD_GROUND)
    {
      // Item-free types need no further checks; their path is reduced to a terrain-block target.
      nts = CreatureJobConsume.CreateNTS(creature, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), type, checkType);
      return true;
    }
    if (type == CreatureJobConsume.TYPE.SUPPLYBAG_STANDING || type == CreatureJobConsume.TYPE.DRINKING_STANDING)
    {
      nts = CreatureJobConsume.CreateNTS(creature, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), type, checkType);
      return true;
    }
    // The first container id decides the consumable check below; the collector itself is validated
    // by CheckNTSItemContainerCollectorValidConsumable.
    ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTS_ItemContainerCollector.NTIdentidyIDs[0]);
    if (!JVF.CheckNTSItemContainerCollectorValidConsumable(creature, nts.NTS_ItemContainerCollector, ref invalid))
      return false;
    // Ensures ReInit's cast to ItemConsumable cannot fail. This failure leaves invalid unchanged.
    if (!(itemContainer.ItemSlot.ItemUnit.Item is ItemConsumable))
      return false;
    if (type == CreatureJobConsume.TYPE.EAT_TABLE)
    {
      // The requested table and slot index must pass the table check before the slot index is
      // copied into the rebuilt NTS.
      if (!JVF.CheckBuildComponentTableValid(creature, objectAs1, nts.SlotIndex, ref invalid))
        return false;
      nts = CreatureJobConsume.CreateNTS(creature, new ItemContainerCollector(nts.NTS_ItemContainerCollector), NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), objectAs1, nts.SlotIndex, type, checkType, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
    }
    else if (type == CreatureJobConsume.TYPE.FEED_IMMOBILIZED)
    {
      // The feeding target must exist, be non-hostile to the feeder's owner, be immobilized, lie
      // in a bed and be hungry while immobilized; these failures return false without setting
      // invalid.
      if ((UnityEngine.Object) objectAs2 == (UnityEngine.Object) null || AIPlayerManager.IsOwnerConnectionHostile(creature.NTIdentity.OwnerID, objectAs2.NTIdentity.OwnerID) || !objectAs2.NpcStatusController.IsImmobilized() || objectAs2.NpcStatusController.BedNpcSlotCurrent == null || !objectAs2.NpcStatusController.StatusFoodController.IsHungryImmobilized())
        return false;
      // A target already locked by another feeder is reported as LOCKED.
      if (objectAs2.NpcStatusController.TProgressLockMedicate.IsLocked())
      {
        invalid = JVF.INVALID.LOCKED;
        return false;
      }
      nts = CreatureJobConsume.CreateNTS(creature, new ItemContainerCollector(nts.NTS_ItemContainerCollector), NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), (Creature) objectAs2, type, checkType, jobType, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
    }
    else
      nts = CreatureJobConsume.CreateNTS(creature, new ItemContainerCollector(nts.NTS_ItemContainerCollector), NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), type, checkType);
    return true;
  }

  /// <summary>
  /// Supply-bag food is tried first whenever UnitsFood is non-zero; otherwise, or if no standing
  /// spot is found, each item from the sorted food list is tried in order, and the first valid job
  /// wins.
  /// </summary>
  public static JobSelectInfo SearchNpcJobServer(Npc npc)
  {
    if (npc.NpcItemUseController.SupplyBagController.UnitsFood != 0)
    {
      JobSelectInfo npcJobSupplyBag = CreatureJobConsume.SearchNpcJobSupplyBag(npc);
      if (npcJobSupplyBag.IsValid)
        return npcJobSupplyBag;
    }
    foreach (ItemResource itemResource in ItemFoodManager.CreateSortedFoodItemList(npc))
    {
      // Whether forbidden containers may be used is decided by the Npc's current hunger state.
      JobSelectInfo npcJobServer = CreatureJobConsume.SearchNpcJobServer(npc, itemResource, npc.NpcStatusController.StatusFoodController.IsHungryIgnoreForbid());
      if (npcJobServer.IsValid)
        return npcJobServer;
    }
    return JobSelectInfo.Null();
  }

  /// <summary>
  /// Picks a reachable terrain block within range 4 of the Npc as the spot to use the supply bag;
  /// it returns Null if none is found.
  /// </summary>
  private static JobSelectInfo SearchNpcJobSupplyBag(Npc npc)
  {
    JobSelectInfo job = new JobSelectInfo(CreatureJobConsume.JobInfoSupplyBag);
    TerrainBlock newTargetTerrainPath = AIPathManager.SearchNewTargetTerrainPath(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, 4);
    if (newTargetTerrainPath == null)
      return JobSelectInfo.Null();
    job.NTS = (object) CreatureJobConsume.CreateNTS((Creature) npc, newTargetTerrainPath, CreatureJobConsume.TYPE.SUPPLYBAG_STANDING, CreatureJobConsume.CHECK_TYPE.NORMAL);
    return job.RetValid();
  }

  /// <summary>
  /// Requires at least one drink unit, then picks a standing spot within range 4 of the Npc, the
  /// same way as the supply-bag search.
  /// </summary>
  public static JobSelectInfo SearchNpcJobDrinking(Npc npc)
  {
    if (npc.NpcItemUseController.SupplyBagController.UnitsDrink <= 0)
      return JobSelectInfo.Null();
    JobSelectInfo job = new JobSelectInfo(CreatureJobConsume.JobInfoDrink);
    TerrainBlock newTargetTerrainPath = AIPathManager.SearchNewTargetTerrainPath(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, 4);
    if (newTargetTerrainPath == null)
      return JobSelectInfo.Null();
    job.NTS = (object) CreatureJobConsume.CreateNTS((Creature) npc, newTargetTerrainPath, CreatureJobConsume.TYPE.DRINKING_STANDING, CreatureJobConsume.CHECK_TYPE.NORMAL);
    return job.RetValid();
  }

  /// <summary>
  /// Range 0 eats on the start block itself; any other range searches for a target block. The check
  /// type follows the creature's combat state, so FinishJob and validation treat the job like any
  /// FROM_COMBAT job.
  /// </summary>
  public static JobSelectInfo SearchAnimalJobAI(
    Creature creature,
    TerrainBlock terrainBlockStart,
    int range = 4)
  {
    MoveController creatureJob = Creature.TryGetMoveControllerOfCreature(creature);
    CreatureCombatController additionalJob = Creature.TryGetCombatControllerOfCreature(creature);
    if (terrainBlockStart == null || (UnityEngine.Object) creatureJob == (UnityEngine.Object) null)
      return JobSelectInfo.Null();
    JobSelectInfo job = new JobSelectInfo(CreatureJobConsume.JobInfoDrink);
    TerrainBlock terrainBlockTarget = range == 0 ? terrainBlockStart : AIPathManager.SearchNewTargetTerrainPath(terrainBlockStart, creatureJob.TPNL, range);
    if (terrainBlockTarget == null)
      return JobSelectInfo.Null();
    job.NTS = (object) CreatureJobConsume.CreateNTS(creature, terrainBlockTarget, CreatureJobConsume.TYPE.ANIMAL_FOOD_GROUND, additionalJob.IsInCombatState ? CreatureJobConsume.CHECK_TYPE.FROM_COMBAT : CreatureJobConsume.CHECK_TYPE.NORMAL);
    return job.RetValid();
  }

  /// <summary>
  /// Combat variant of the item search: it always produces a standing job marked FROM_COMBAT from
  /// the first found container, without trying a table.
  /// </summary>
  public static JobSelectInfo SearchNpcJobServerBreakDown(
    Npc npc,
    ItemResource item,
    bool isIgnoreForbid)
  {
    // The static ignore-forbid flag is raised only around the collector search and lowered
    // straight after, so later searches see the default again.
    if (isIgnoreForbid)
      ItemContainerManager.IC_VALID_ISITEMCONTAINERIGNOREFORBID = true;
    ItemContainerCollector restrictionsItemId = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForConsumableItem(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, item, npc.NTIdentity.OwnerID);
    if (isIgnoreForbid)
      ItemContainerManager.IC_VALID_ISITEMCONTAINERIGNOREFORBID = false;
    return restrictionsItemId == null ? JobSelectInfo.Null() : CreatureJobConsume.CreateJobSelectInfoStanding(npc, restrictionsItemId.ItemContainers[0], isIgnoreForbid, CreatureJobConsume.CHECK_TYPE.FROM_COMBAT);
  }

  /// <summary>
  /// Normal item search. A free table slot of the same owner is preferred for EAT_TABLE; otherwise
  /// the Npc stands within range 4 of the first found container.
  /// </summary>
  private static JobSelectInfo SearchNpcJobServer(
    Npc npc,
    ItemResource item,
    bool isIgnoreForbid)
  {
    if (isIgnoreForbid)
      ItemContainerManager.IC_VALID_ISITEMCONTAINERIGNOREFORBID = true;
    ItemContainerCollector restrictionsItemId = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForConsumableItem(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, item, npc.NTIdentity.OwnerID);
    if (isIgnoreForbid)
      ItemContainerManager.IC_VALID_ISITEMCONTAINERIGNOREFORBID = false;
    if (restrictionsItemId == null)
      return JobSelectInfo.Null();
    // Marks the collector so the job description adds the ignore-forbid suffix.
    if (isIgnoreForbid)
      restrictionsItemId.IsIgnoreForbid = isIgnoreForbid;
    JobSelectInfo job = new JobSelectInfo(CreatureJobConsume.JobInfo);
    TableSlotController.TableSlotInfo slotIndexInfo = CreatureJobConsume.TryGetTableSlotInfo(npc);
    if (slotIndexInfo.IsValid)
      job.NTS = (object) CreatureJobConsume.CreateNTS((Creature) npc, restrictionsItemId, slotIndexInfo.TerrainBlock, slotIndexInfo.BuildComponent, slotIndexInfo.SlotIndex, CreatureJobConsume.TYPE.EAT_TABLE, CreatureJobConsume.CHECK_TYPE.NORMAL, slotIndexInfo.EndRotation);
    else
    {
      TerrainBlock newTargetTerrainPath = AIPathManager.SearchNewTargetTerrainPath(restrictionsItemId.ItemContainers[0].TerrainBlock, npc.NpcMoveController.TPNL, 4);
      if (newTargetTerrainPath == null)
        return JobSelectInfo.Null();
      job.NTS = (object) CreatureJobConsume.CreateNTS((Creature) npc, restrictionsItemId, newTargetTerrainPath, CreatureJobConsume.TYPE.EAT_STANDING, CreatureJobConsume.CHECK_TYPE.NORMAL);
    }
    return job.RetValid();
  }

  /// <summary>
  /// Client-side command for a container the player picked; it never ignores forbidden flags and
  /// uses the default check type.
  /// </summary>
  public static JobSelectInfo CreateJobSelectInfoOnClient(Npc npc, ItemContainer itemContainer)
  {
    return CreatureJobConsume.CreateJobSelectInfoStanding(npc, itemContainer, false);
  }

  /// <summary>
  /// Builds a command entry for one container. It returns Null when there is no consumable,
  /// invalid-with-reason for the first failing check (owner, forbidden, locked, already in use by
  /// this Npc, no free use left, no path), and valid otherwise. Substances always stand; other food
  /// prefers a table slot.
  /// </summary>
  private static JobSelectInfo CreateJobSelectInfoStanding(
    Npc npc,
    ItemContainer itemContainer,
    bool isIgnoreForbid,
    CreatureJobConsume.CHECK_TYPE checkType = CreatureJobConsume.CHECK_TYPE.NORMAL)
  {
    JobSelectInfo job = new JobSelectInfo(CreatureJobConsume.JobInfo);
    if ((UnityEngine.Object) itemContainer == (UnityEngine.Object) null)
      return job.RetNull();
    Item itemMain = itemContainer.ItemSlot.ItemUnit.Item;
    string nameOfItemUnit = ItemUnitResource.GetNameOfItemUnit(itemContainer.ItemSlot.ItemUnit);
    if (!(itemMain is ItemConsumable))
      return job.RetNull();
    // Both texts start with the eat command; substances switch both to the consume command and to
    // the drink job info.
    string str1 = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_eat_command"), new string[1]
    {
      nameOfItemUnit
    });
    string str2 = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_eat_command"), new string[1]
    {
      nameOfItemUnit
    });
    if (itemMain is ItemSubstance)
    {
      str1 = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_consume_command"), new string[1]
      {
        nameOfItemUnit
      });
      str2 = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_consume_command"), new string[1]
      {
        nameOfItemUnit
      });
      job = new JobSelectInfo(CreatureJobConsume.JobInfoDrink);
    }
    // Applies the item's custom icon, if it has one, on top of the eat or drink job info chosen
    // above.
    job = new JobSelectInfo(CreatureJobConsume.GetCustomJobSelectInfo(job.JobInfo, itemMain as ItemConsumable));
    // The ownership failure reason written into JVF.DEAD_INVALID is not used here; only the
    // message is returned.
    if (!JVF.CheckOwner((Creature) npc, itemContainer, ref JVF.DEAD_INVALID))
      return job.RetInvalidWithMsg(str2 + JobSelectInfo.MSG_NOMAIN, JVF.INVALID.UNKNOWN);
    if (!isIgnoreForbid && itemContainer.IsNotTransportableForbidden())
      return job.RetInvalidWithMsg(str2 + JobSelectInfo.MSG_FORBIDDEN, JVF.INVALID.UNKNOWN);
    if (itemContainer.IsMultiLocked())
      return job.RetInvalidWithMsg(str2 + JobSelectInfo.MSG_USED(itemContainer.GetLockedObject()), JVF.INVALID.UNKNOWN);
    if (itemContainer.IsAlreadyInMultiLockUse(npc))
      return job.RetInvalidWithMsg(str2 + JobSelectInfo.MSG_ALREADY_ACTIVE, JVF.INVALID.UNKNOWN);
    // A count of zero means every multi-lock use of the container is taken.
    if (itemContainer.GetCountMultiLock() == 0)
      return job.RetInvalidWithMsg(str2 + JobSelectInfo.MSG_ALL_USED, JVF.INVALID.UNKNOWN);
    if (!TerrainPathManager.IsTerrainPathValidOnly((MoveController) npc.NpcMoveController, itemContainer.TerrainBlock))
      return job.RetInvalidWithMsg(str2 + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
    TableSlotController.TableSlotInfo tableSlotInfo = CreatureJobConsume.TryGetTableSlotInfo(npc);
    // A table is used only for non-substance items and only when some table of the same owner has
    // a valid slot.
    if (!(itemMain is ItemSubstance) && tableSlotInfo.IsValid)
    {
      str1 = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_eat_command"), new string[1]
      {
        nameOfItemUnit
      });
      // The collector reserves one unit from this container.
      job.NTS = (object) CreatureJobConsume.CreateNTS((Creature) npc, new ItemContainerCollector(itemContainer, 1, isIgnoreForbid), tableSlotInfo.TerrainBlock, tableSlotInfo.BuildComponent, tableSlotInfo.SlotIndex, CreatureJobConsume.TYPE.EAT_TABLE, checkType, tableSlotInfo.EndRotation);
    }
    else
    {
      // Standing jobs look for a reachable block within range 4 of the container; without one, the
      // entry is invalid with a no-path message.
      TerrainBlock newTargetTerrainPath = AIPathManager.SearchNewTargetTerrainPath(itemContainer.TerrainBlock, npc.NpcMoveController.TPNL, 4);
      if (newTargetTerrainPath == null)
        return job.RetInvalidWithMsg(str2 + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
      if (itemMain is ItemSubstance)
        job.NTS = (object) CreatureJobConsume.CreateNTS((Creature) npc, new ItemContainerCollector(itemContainer, 1, isIgnoreForbid), newTargetTerrainPath, CreatureJobConsume.TYPE.SUBSTANCE_STANDING, checkType);
      else
        job.NTS = (object) CreatureJobConsume.CreateNTS((Creature) npc, new ItemContainerCollector(itemContainer, 1, isIgnoreForbid), newTargetTerrainPath, CreatureJobConsume.TYPE.EAT_STANDING, checkType);
    }
    return job.RetValidWithMsg(str1);
  }

  /// <summary>
  /// Scans every table owned by the Npc's owner and returns the first valid slot. When none is
  /// found, it returns a default TableSlotInfo, which callers test through IsValid.
  /// </summary>
  private static TableSlotController.TableSlotInfo TryGetTableSlotInfo(Npc npc)
  {
    foreach (BuildComponentTable buildComponentsTable in MainManager.BuildingManager.BuildComponentsTable)
    {
      if (buildComponentsTable.NTIdentity.OwnerID == npc.NTIdentity.OwnerID)
      {
        TableSlotController.TableSlotInfo validTableSlot = buildComponentsTable.TableSlotController.TryGetValidTableSlot(npc.NpcMoveController);
        if (validTableSlot.IsValid)
          return validTableSlot;
      }
    }
    return new TableSlotController.TableSlotInfo();
  }

  /// <summary>
  /// Tries every other living Npc of the same owner as a feeding target and returns the first
  /// result that IsInvalid does not flag, or Null when none remains.
  /// </summary>
  public static JobSelectInfo SearchNpcJobFeedImmobilized(Npc npc)
  {
    foreach (Npc aliveNpcsOfOwner in NpcManager.GetAllAliveNpcsOfOwner(npc.NTIdentity.OwnerID))
    {
      if (!((UnityEngine.Object) aliveNpcsOfOwner == (UnityEngine.Object) npc))
      {
        JobSelectInfo feedImmobilized = CreatureJobConsume.CreateJobSelectInfoFeedImmobilized(npc, aliveNpcsOfOwner.NpcStatusController);
        if (!feedImmobilized.IsInvalid())
          return feedImmobilized;
      }
    }
    return JobSelectInfo.Null();
  }

  /// <summary>
  /// Builds a feeding command. A target that is not a friendly, immobilized and hungry Npc gives
  /// Null, so no entry is shown. Missing bed, no reachable food, an existing feeder lock or no path
  /// to the bed each give an invalid entry with a message.
  /// </summary>
  public static JobSelectInfo CreateJobSelectInfoFeedImmobilized(
    Npc npc,
    StatusController statusControllerTarget)
  {
    JobSelectInfo job = new JobSelectInfo(CreatureJobConsume.JobInfo);
    if (!(statusControllerTarget.ReferencedObject is Npc referencedObject) || AIPlayerManager.IsOwnerConnectionHostile(referencedObject.NTIdentity.OwnerID, npc.NTIdentity.OwnerID) || !referencedObject.NpcStatusController.IsImmobilized() || !referencedObject.NpcStatusController.StatusFoodController.IsHungryImmobilized())
      return job.RetNull();
    string str = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_feed_command_invalid"), new string[1]
    {
      referencedObject.CreatureControlInfo.FirstName
    });
    if (referencedObject.NpcStatusController.BedNpcSlotCurrent == null)
      return job.RetInvalidWithMsg(str + JobSelectInfo.MSG_NOT_IN_BED, JVF.INVALID.UNKNOWN);
    ItemContainerCollector restrictionsItemId = (ItemContainerCollector) null;
    // The food order follows the target's sorted list, but containers are searched from the
    // feeder's position; the first item type with a reachable container is used.
    foreach (ItemResource itemResource in ItemFoodManager.CreateSortedFoodItemList(referencedObject))
    {
      restrictionsItemId = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForConsumableItem(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, itemResource, npc.NTIdentity.OwnerID);
      if (restrictionsItemId != null)
        break;
    }
    if (restrictionsItemId == null)
      return job.RetInvalidWithMsg(str + JobSelectInfo.MSG_NOITEM, JVF.INVALID.UNKNOWN);
    string str1 = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_feed_command"), new string[2]
    {
      referencedObject.CreatureControlInfo.FirstName,
      restrictionsItemId.GetMsgStrWithOutCount()
    });
    if (referencedObject.NpcStatusController.TProgressLockMedicate.IsLocked())
      return job.RetInvalidWithMsg(str1 + JobSelectInfo.MSG_USED((NetworkIdentityObject) referencedObject.NpcStatusController.TProgressLockMedicate.GetReferencedObject()), JVF.INVALID.UNKNOWN);
    float endTargetBlockEdgeDir = 0.0f;
    // The bed's build component supplies a reachable block next to it and, by ref, the end
    // rotation passed into the NTS.
    TerrainBlock pathupNearbyTerrainBlock = referencedObject.NpcStatusController.BedNpcSlotCurrent.BuildComponent.GetValidTerrainBlockForNpcJobActionDo((MoveController) npc.NpcMoveController, ref endTargetBlockEdgeDir);
    if (pathupNearbyTerrainBlock == null)
      return job.RetInvalidWithMsg(str1 + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
    // The fed Npc's id travels in the build-component id field together with JOB_TYPE.HOSPITALBED.
    job.NTS = (object) CreatureJobConsume.CreateNTS((Creature) npc, restrictionsItemId, pathupNearbyTerrainBlock, (Creature) referencedObject, CreatureJobConsume.TYPE.FEED_IMMOBILIZED, CreatureJobConsume.CHECK_TYPE.NORMAL, CreatureJobConsume.JOB_TYPE.HOSPITALBED, endTargetBlockEdgeDir);
    return job.RetValidWithMsg(str1);
  }

  /// <summary>
  /// NTS for item-free types: it holds only the creature, its target block, the type and the check
  /// type; the collector, build-component and slot fields keep their default values.
  /// </summary>
  public static NTS_CreatureJobConsumeInit CreateNTS(
    Creature creature,
    TerrainBlock terrainBlockTarget,
    CreatureJobConsume.TYPE type,
    CreatureJobConsume.CHECK_TYPE checkType)
  {
    return new NTS_CreatureJobConsumeInit()
    {
      NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, terrainBlockTarget),
      Type = (byte) type,
      CheckType = (byte) checkType
    };
  }

  /// <summary>
  /// NTS for standing item jobs; the path runs through the collector's containers and then to the
  /// target block.
  /// </summary>
  public static NTS_CreatureJobConsumeInit CreateNTS(
    Creature creature,
    ItemContainerCollector itemContainerCollector,
    TerrainBlock terrainBlockTarget,
    CreatureJobConsume.TYPE type,
    CreatureJobConsume.CHECK_TYPE checkType)
  {
    return new NTS_CreatureJobConsumeInit()
    {
      NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, itemContainerCollector.GetPathPointsWithTarget(terrainBlockTarget)),
      NTS_ItemContainerCollector = itemContainerCollector.CreateNTS(),
      Type = (byte) type,
      CheckType = (byte) checkType
    };
  }

  /// <summary>
  /// NTS for table eating: it adds the table id, the slot and the end rotation so the Npc faces the
  /// table at the seat.
  /// </summary>
  public static NTS_CreatureJobConsumeInit CreateNTS(
    Creature creature,
    ItemContainerCollector itemContainerCollector,
    TerrainBlock terrainBlockTarget,
    BuildComponent buildComponent,
    int slotIndex,
    CreatureJobConsume.TYPE type,
    CreatureJobConsume.CHECK_TYPE checkType,
    float endRotationY)
  {
    return new NTS_CreatureJobConsumeInit()
    {
      NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, itemContainerCollector.GetPathPointsWithTarget(terrainBlockTarget), endRotationY),
      NTS_ItemContainerCollector = itemContainerCollector.CreateNTS(),
      Type = (byte) type,
      CheckType = (byte) checkType,
      NTIdentityIDBuildComponent = buildComponent.NTIdentity.ID,
      SlotIndex = slotIndex
    };
  }

  /// <summary>
  /// NTS for feeding: the fed creature's id goes into NTIdentityIDBuildComponent, which ReInit and
  /// Load read back as an Npc.
  /// </summary>
  public static NTS_CreatureJobConsumeInit CreateNTS(
    Creature creature,
    ItemContainerCollector itemContainerCollector,
    TerrainBlock terrainBlockTarget,
    Creature creatureToFeed,
    CreatureJobConsume.TYPE type,
    CreatureJobConsume.CHECK_TYPE checkType,
    CreatureJobConsume.JOB_TYPE jobType,
    float endRotationY)
  {
    return new NTS_CreatureJobConsumeInit()
    {
      NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, itemContainerCollector.GetPathPointsWithTarget(terrainBlockTarget), endRotationY),
      NTS_ItemContainerCollector = itemContainerCollector.CreateNTS(),
      Type = (byte) type,
      JobType = (byte) jobType,
      CheckType = (byte) checkType,
      NTIdentityIDBuildComponent = creatureToFeed.NTIdentity.ID
    };
  }

  /// <summary>
  /// Locks or unlocks the collector containers named in an NTS under the Npc taken from that NTS.
  /// </summary>
  public static void LockNTS(NTS_NpcJobEquipInit nts, bool isLock)
  {
    Npc objectAs = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
    NTS_ItemContainerCollector.LockNTS(nts.NTS_ItemContainerCollector, (NetworkIdentityObject) objectAs, isLock, objectAs.NTIdentity.OwnerID);
  }

  /// <summary>
  /// Writes the state Load needs. Missing parts are stored as an empty collector save, item id -1
  /// and BuildComponentID -1. If both a table and a fed Npc are set, the Npc id overwrites the
  /// table id.
  /// </summary>
  public SaveCreatureJobConsume Save()
  {
    SaveCreatureJobConsume save = new SaveCreatureJobConsume()
    {
      ProgressState = this.ProgressState,
      SaveItemContainerCollector = this.ItemContainerCollector == null ? new SaveItemContainerCollector() : this.ItemContainerCollector.Save(),
      Type = (byte) this.Type,
      JobType = (byte) this.JobType,
      CheckType = this.CheckType,
      ItemConsumableID = this.ItemConsumable == null ? -1 : ((Item) this.ItemConsumable).PSIItem.ID,
      BuildComponentID = -1,
      SlotIndex = this.SlotIndex
    };
    if ((UnityEngine.Object) this.BuildComponent != (UnityEngine.Object) null)
      save.BuildComponentID = this.BuildComponent.NTIdentity.ID;
    if ((UnityEngine.Object) this.NpcToFeed != (UnityEngine.Object) null)
      save.BuildComponentID = this.NpcToFeed.NTIdentity.ID;
    return save;
  }

  /// <summary>
  /// Stored as a byte in NTS and save data, so the numeric order of these members is part of the
  /// saved and transmitted format.
  /// </summary>
  public enum TYPE
  {
    EAT_STANDING,
    EAT_TABLE,
    SUBSTANCE_STANDING,
    SUPPLYBAG_STANDING,
    DRINKING_STANDING,
    FEED_IMMOBILIZED,
    ANIMAL_FOOD_GROUND,
  }

  /// <summary>
  /// The normal order of progress. The value is saved directly, so reordering these members would
  /// change what old saves mean.
  /// </summary>
  public enum PROGESSSTATE
  {
    ITEMCONTAINER_COLLECTOR,
    GO_TO_TARGET,
    CONSUME,
    FINISHED,
  }

  /// <summary>
  /// NORMAL applies the general creature checks; FROM_COMBAT applies the combat-ignoring checks and
  /// sets the unarmed-in-combat flag during the job.
  /// </summary>
  public enum CHECK_TYPE
  {
    NORMAL,
    FROM_COMBAT,
  }

  /// <summary>
  /// HOSPITALBED is set only for feeding an Npc in a bed; every other job keeps DEFAULT.
  /// </summary>
  public enum JOB_TYPE
  {
    DEFAULT,
    HOSPITALBED,
  }
}
