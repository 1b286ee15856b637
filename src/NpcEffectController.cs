/*
 * Runs an NPC's work effects: the activity type, the tool it holds, the tool's idle and action
 * animation states, and a repeating timer that paces the action animation, sound and impact or
 * blood effects. One of the Play overloads sets the type and timing, either from a type alone or
 * from tool effect info (directly or through a build component). The info-based overloads also
 * spawn the tool when ToolKey matches a tool item. UpdateCreatureEffectController is then called
 * repeatedly, and Stop removes the tool and resets the state. Save and Load round-trip the state,
 * storing linked objects as IDs through NTIdentityManager; Load spawns the tool again.
 */
using System;
using UnityEngine;

public class NpcEffectController : CreatureEffectController
{
    /// <summary>
    /// The activity being shown; NULL makes UpdateCreatureEffectController return at once, and Stop
    /// sets it back to NULL.
    /// </summary>
    public enum TYPE
    {
        NULL,           // default (e.g. walking around, idle ...)

        CUT_TREE,       // player is cutting a tree
        MINE_BLOCK,     // player is mining a block
        PLANT_SEED,     // player is planting a plant or seed
        PLANT_HARVEST,  // player is harvesting a plant
        BUILD,          // player is building
        DESTROY_BUILD,  // player is destroying a block
        SWITCH_STATE,   // player is switching a state
        BUTCHER,        // player is butchering
        CRAFT,          // player is crafting
        TABLE_DEFAULT,
        CONSUME_DRINK,
        SUPPLYBAG,
        DRINKING,
        ENTERTAINMENT,
        BUTCHER_STATIC, // player is butchering from outside
    }

    public Npc Npc;

    public TYPE Type;
    /// <summary>
    /// Set when the tool effect info's FaceType is non-zero and cleared by Stop; this class only
    /// stores and saves it.
    /// </summary>
    public bool IsFaceAngry;

    // tool visual effect
    public NpcAnimationController.ANIM_TYPE_TOOL_IDLE AnimTypeToolIdle;

    public NpcAnimationController.ANIM_TYPE_TOOL_ACTION AnimTypeToolAction;

    /// <summary>
    /// Passed with AnimTypeToolIdle to SetStateToolIdle when the tool is spawned.
    /// </summary>
    public string AnimStateToolIdle;

    public string AnimStateToolAction;

    /// <summary>
    /// Item ID looked up in ItemDataBase when spawning; if no ItemCTool matches, no tool is
    /// spawned. Stop sets it to the text "null", not to a null reference.
    /// </summary>
    public string ToolKey = string.Empty;

    /// <summary>
    /// Audio key played by PlayAudio, for the six types it handles, each time the timer runs out.
    /// </summary>
    public string SfxInfoKey;

    // execute time (works only for some)
    public NTTimerCustonSpeed NTTimerCS = new NTTimerCustonSpeed(1550, 0.5f);

    public CToolController CToolController;

    /// <summary>
    /// Makes the action animation fire only once per timer cycle. It is set when time left reaches
    /// the pre-offset and cleared when the timer runs out, and also by every Play and by Stop.
    /// </summary>
    private bool IsAnimTriggered = false;

    // Link to a build component, e.g. you are building a specific block (e.g. chair)
    public BuildComponent LinkedBuildComponent;
    /// <summary>
    /// Seconds before the timer runs out at which the action animation starts; it is compared to
    /// time left in milliseconds, so 0.25 becomes 250.
    /// </summary>
    private float animPreOffset = 0.25f;
    /// <summary>
    /// Set by the tool effect info Play overload when its linked object is a Creature, otherwise
    /// null; BUTCHER_STATIC adds blood to it. Stop does not clear it.
    /// </summary>
    public Creature LinkedCreature;

    /// <summary>
    /// Upper-cases the key and parses it as a TYPE name; any exception, such as from a null or
    /// unknown key, gives NULL. For example, "cut_tree" gives CUT_TREE. Enum.Parse also accepts
    /// numbers, so "3" gives PLANT_SEED.
    /// </summary>
    public static TYPE GetEffectTypeTypeByKey(string key)
    {
        try
        {
            return (TYPE)Enum.Parse(typeof(TYPE), key.ToUpper());
        }
        catch
        {
            return TYPE.NULL;
        }
    }

    /// <summary>
    /// Sets the owning NPC; Play, Stop, Update and Load use Npc without a null check, so call this
    /// first.
    /// </summary>
    public void Init(Npc npc)
    {
        this.Npc = npc;
    }

    /// <summary>
    /// Fields are restored before TryMakeGeneralPlaySpawnAction, because that call reads ToolKey,
    /// the animation fields and LinkedBuildComponent to spawn the tool and hide the component's
    /// tool mesh again.
    /// </summary>
    public void Load(SaveNpcEffectController save)
    {
        LoadBase(save);
        this.Type = save.Type;
        this.IsFaceAngry = save.IsFaceAngry;
        this.AnimTypeToolIdle = save.AnimTypeToolIdle;
        this.AnimTypeToolAction = save.AnimTypeToolAction;
        this.AnimStateToolIdle = save.AnimStateToolIdle;
        this.AnimStateToolAction = save.AnimStateToolAction;
        this.ToolKey = save.ToolKey;
        this.NTTimerCS.Load(save.NTTimerCS);
        this.animPreOffset = save.AnimPreOffset;
        this.SfxInfoKey = save.SfxInfoKey;
        // Linked objects are resolved from saved IDs here, ahead of the spawn action that uses
        // LinkedBuildComponent.
        this.LinkedBuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(save.LinkedBuildComponentID);
        this.LinkedCreature = NTIdentityManager.GetObjectAs<Creature>(save.LinkedCreatureID);
        this.TryMakeGeneralPlaySpawnAction(this.Type);
        this.IsAnimTriggered = save.IsAnimTriggered;
    }

    /// <summary>
    /// Mirrors Load field for field; CToolController is not stored and is fetched again by Load's
    /// spawn action.
    /// </summary>
    public SaveNpcEffectController Save()
    {
        SaveNpcEffectController save = new SaveNpcEffectController()
        {
            Type = this.Type,
            IsFaceAngry = this.IsFaceAngry,
            AnimTypeToolIdle = this.AnimTypeToolIdle,
            AnimTypeToolAction = this.AnimTypeToolAction,
            AnimStateToolIdle = this.AnimStateToolIdle,
            AnimStateToolAction = this.AnimStateToolAction,
            ToolKey = this.ToolKey,
            NTTimerCS = this.NTTimerCS.Save(),
            AnimPreOffset = this.animPreOffset,
            SfxInfoKey = this.SfxInfoKey,
            LinkedBuildComponentID = NTIdentityManager.SaveBuildComponent(this.LinkedBuildComponent),
            LinkedCreatureID = NTIdentityManager.GetIDOfObject(LinkedCreature),
            IsAnimTriggered = this.IsAnimTriggered,
        };
        SaveBase(save);
        return save;
    }

    /// <summary>
    /// Forwards to the held tool's controller; does nothing while no tool controller is held.
    /// </summary>
    public void SetVisible(bool isVisible)
    {
        if (CToolController != null)
        {
            this.CToolController.SetVisible(isVisible);
        }
    }

    /// <summary>
    /// Called repeatedly while an effect runs; each timer cycle gives one early action animation
    /// and then one round of audio and effects.
    /// </summary>
    public void UpdateCreatureEffectController()
    {
        if (Type == NpcEffectController.TYPE.NULL)
        {
            return;
        }

        // update some animations
        UpdateAnimation(Type);

        // update execute stuff (e.g. particle systems)
        this.NTTimerCS.Update();

        // Example: RepeatTime 1.5 gives a 1500 ms timer and AnimPreOffset 0.25 gives 250. Once 250
        // ms or less is left, the action animation starts once. When the timer then reports
        // expiry, audio and effects play and the flag is cleared for the next cycle.
        if (this.NTTimerCS.GetTimeLeft() <= (long)(this.animPreOffset * 1000) && !this.IsAnimTriggered)
        {
            this.IsAnimTriggered = true;
            this.TryMakeAniamtionAction(this.Type);
        }

        if (this.NTTimerCS.CheckWithReset())
        {
            this.IsAnimTriggered = false;
            this.PlayAudio(this.Type);
            this.PlayEffect(this.Type);
        }
    }

    /// <summary>
    /// Sets only the type and timing (1600 ms, default 0.25 s pre-offset); it spawns no tool and
    /// keeps the tool and animation fields as they were.
    /// </summary>
    public void Play(NpcEffectController.TYPE type)
    {
        this.Type = type;
        this.NTTimerCS.ReInit(1600);
        this.animPreOffset = 0.25f;
        this.NTTimerCS.SetMin();
        this.Npc.NpcLookController.ResetLookController();
        this.IsAnimTriggered = false;
    }

    /// <summary>
    /// A null component is ignored. Tool settings come from the component's item. The component is
    /// linked before the spawn action so that action can hide its tool mesh, and so that later
    /// cycles can trigger its BCM for BUTCHER, CRAFT and ENTERTAINMENT.
    /// </summary>
    public void Play(BuildComponent buildComponent)
    {
        if (buildComponent == null)
        {
            return;
        }

        PSIToolEffectInfo psi = buildComponent.ItemBuildComponent.PSIToolEffectInfo;

        this.InitFromPSI(psi);
        this.LinkedBuildComponent = buildComponent;

        this.TryMakeGeneralPlaySpawnAction(this.Type);
        this.Npc.NpcLookController.ResetLookController();
        this.IsAnimTriggered = false;
    }

    /// <summary>
    /// A null info is ignored. LinkedCreature is set only after the spawn action, and any object
    /// that is not a Creature leaves it null. LinkedBuildComponent is left as it was.
    /// </summary>
    public void Play(PSIToolEffectInfo psi, object linkedObect = null)
    {
        if (psi == null)
        {
            return;
        }

        this.InitFromPSI(psi);
        this.TryMakeGeneralPlaySpawnAction(this.Type);
        this.Npc.NpcLookController.ResetLookController();
        this.IsAnimTriggered = false;

        this.LinkedCreature = linkedObect as Creature;
    }

    /// <summary>
    /// Copies the tool settings. RepeatTime is in seconds and becomes milliseconds, so 1.2 gives
    /// 1200.
    /// </summary>
    private void InitFromPSI(PSIToolEffectInfo psi)
    {
        this.Type = psi.EffectType;
        this.NTTimerCS.ReInit((long)(psi.RepeatTime * 1000.0f));
        this.NTTimerCS.SetMin();
        this.AnimTypeToolIdle = psi.AnimTypeToolIdle;
        this.AnimTypeToolAction = psi.AnimTypeToolAction;
        this.AnimStateToolIdle = psi.AnimStateToolIdle;
        this.AnimStateToolAction = psi.AnimStateToolAction;
        this.animPreOffset = psi.AnimPreOffSet;
        this.ToolKey = psi.KeyTool;
        this.SfxInfoKey = psi.SfxInfoKey;
        this.IsFaceAngry = !(psi.FaceType == 0);
    }

    /// <summary>
    /// The stop action runs first because it needs the current LinkedBuildComponent to show that
    /// component's tool mesh again before the link is cleared.
    /// </summary>
    public void Stop()
    {
        this.TryMakeGeneralStopAction(this.Type);
        this.Type = NpcEffectController.TYPE.NULL;
        this.NTTimerCS.SetMin();
        this.LinkedBuildComponent = null;
        this.IsFaceAngry = false;
        this.Npc.NpcLookController.ResetLookController();
        this.CToolController = null;
        this.ToolKey = "null";
        this.IsAnimTriggered = false;
    }

    /// <summary>
    /// Returns the NPC's current job only when it is an NpcJobBuildComponentAction; returns null
    /// when there is no NPC or the job is of another kind.
    /// </summary>
    private NpcJobBuildComponentAction GetJob()
    {
        if (Npc == null)
        {
            return null;
        }
        return Npc.NpcJobController.CurrentJob as NpcJobBuildComponentAction;
    }

    /// <summary>
    /// Runs on each timer expiry: six types play SfxInfoKey at the NPC's aim middle position, and
    /// all other types stay silent.
    /// </summary>
    private void PlayAudio(TYPE type)
    {
        if (type == TYPE.CUT_TREE)
        {
            AudioKeys.Play(this.SfxInfoKey, this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
        else if (type == TYPE.BUTCHER_STATIC)
        {
            AudioKeys.Play(this.SfxInfoKey, this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
        else if (type == TYPE.MINE_BLOCK)
        {
            AudioKeys.Play(this.SfxInfoKey, this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
        else if (type == TYPE.BUTCHER)
        {
            AudioKeys.Play(this.SfxInfoKey, this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
        else if (type == TYPE.ENTERTAINMENT)
        {
            AudioKeys.Play(this.SfxInfoKey, this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
        else if (type == TYPE.CRAFT)
        {
            AudioKeys.Play(this.SfxInfoKey, this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
        else if (type == TYPE.TABLE_DEFAULT)
        {
        }
    }

    /// <summary>
    /// Plays fixed keys for types that PlayAudio leaves silent; it is not tied to the timer and
    /// must be called from outside.
    /// </summary>
    public void PlayAudioDirect(TYPE type)
    {
        if (type == TYPE.PLANT_SEED)
        {
            AudioKeys.Play("aui_terrainjob_seedplant", this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
        else if (type == TYPE.PLANT_HARVEST)
        {
            AudioKeys.Play("aui_terrainjob_harvestplant", this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
        else if (type == TYPE.BUILD)
        {
            AudioKeys.Play("aui_terrainjob_build", this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
        else if (type == TYPE.DESTROY_BUILD)
        {
            AudioKeys.Play("aui_terrainjob_destroybuild", this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
        else if (type == TYPE.SWITCH_STATE)
        {
            AudioKeys.Play("aui_terrainjob_switchstate", this.Npc.NpcStatusController.GetAimMiddlePosition());
        }
    }

    // Anim Depends On Params (when employee is doing stuff)
    private void UpdateAnimation(TYPE type)
    {
        // Runs every update before the timer; it tilts head and tool for fallen trees and for any
        // animal target of BUTCHER_STATIC. Each early return ends the method, so later type checks
        // are skipped.
        if (type == TYPE.CUT_TREE)
        {
            NpcJobBuildComponentAction j = this.GetJob();

            if (j == null)
            {
                return;
            }

            TerrainJobCutTree task = j.TerrainJobCutTree;

            if (task == null)
            {
                return;
            }

            if (task.TerrainTree != null)
            {
                if (task.TerrainTree.ItemTerrainTree.PSITerrainTree.Type == TerrainTree.TREE_TYPE.FALLEN)
                {
                    this.Npc.NpcAnimationController.RotateHeadXTo(8);
                    this.Npc.NpcAnimationController.RotateToolTo(25);
                }
            }
        }

        if (type == TYPE.BUTCHER_STATIC)
        {
            NpcJobBuildComponentAction j = this.GetJob();

            if (j == null)
            {
                return;
            }
            Animal animal = j.AnimalTarget;

            if (animal == null)
            {
                return;
            }

            if (animal != null)
            {
                this.Npc.NpcAnimationController.RotateHeadXTo(8);
                this.Npc.NpcAnimationController.RotateToolTo(25);
            }
        }
        if (type == TYPE.MINE_BLOCK)
        {
            NpcJobBuildComponentAction j = this.GetJob();

            if (j == null)
            {
                return;
            }

            TerrainJobMineBlock task = j.TerrainJobMineBlocks;

            if (task == null)
            {
                return;
            }

            if (task.TerrainRock != null)
            {
                this.Npc.NpcAnimationController.RotateHeadXTo(8);
                this.Npc.NpcAnimationController.RotateToolTo(20);
            }
            else
            {
                // Mining lowers head and tool for a rock, for at most one block, or when the NPC
                // stands two levels above the indicator, for example NPC block y 7 and indicator y
                // 5.
                if (task.TerrainBlocks.Count <= 1)
                {
                    this.Npc.NpcAnimationController.RotateHeadXTo(8);
                    this.Npc.NpcAnimationController.RotateToolTo(20);
                }

                if (this.Npc.NpcMoveController.GetCurrentTerrainBlock() != null
                    && task.TerrainBlockIndicator != null
                    && this.Npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex.y == task.TerrainBlockIndicator.TerrainBlockIndex.y + 2)
                {
                    this.Npc.NpcAnimationController.RotateHeadXTo(8);
                    this.Npc.NpcAnimationController.RotateToolTo(20);
                }
            }
        }
    }

    // Execute Stuff (happens only once for some)
    private void PlayEffect(TYPE type)
    {
        // Runs once per timer expiry and spawns impacts or blood according to the type and the
        // current job target.
        if (type == TYPE.CUT_TREE)
        {
            NpcJobBuildComponentAction j = this.GetJob();

            if (j == null)
            {
                return;
            }

            TerrainJobCutTree task = j.TerrainJobCutTree;

            if (task == null)
            {
                return;
            }

            if (task.TerrainTree == null)
            {
                return;
            }

            // LEGACY trees get an impact on their status controller; other trees get it at the
            // look position from the NPC's current block, which is skipped when that position is
            // Vector3.zero.
            if (task.TerrainTree.ItemTerrainTree.PSITerrainTree.Type == TerrainTree.TREE_TYPE.LEGACY)
            {
                ImpactManager.TrySpawnRightImactTerrainJob(this.Npc.NpcStatusController, task.TerrainTree.TerrainTreeStatusController);
            }
            else
            {
                Vector3 lookPos = task.TerrainTree.GetLookPosition(this.Npc.NpcMoveController.GetCurrentTerrainBlock());

                if (lookPos != Vector3.zero)
                {
                    ImpactManager.TrySpawnRightImactTerrainJob(this.Npc.NpcStatusController, lookPos);
                }
            }
        }

        if (type == TYPE.BUTCHER_STATIC)
        {
            NpcJobBuildComponentAction j = this.GetJob();

            if (j == null)
            {
                return;
            }

            Animal animal = j.AnimalTarget;

            if (animal == null)
            {
                return;
            }

            if (animal.AnimalStatusController != null)
            {
                ImpactManager.TrySpawnRightImactTerrainJob(this.Npc.NpcStatusController, animal.AnimalStatusController);
            }

            CreatureLookController lookController = this.Npc.NpcLookController;
            // Every cycle adds 0.18 blood to the NPC, and also to LinkedCreature when it has a
            // look controller.
            lookController.AddValueToBloodController(0.18f);

            if (LinkedCreature == null)
            {
                return;
            }

            CreatureLookController lookControllerOfCreature = Creature.TryGetLookControllerOfCreature(LinkedCreature);

            if (lookControllerOfCreature == null)
            {
                return;
            }

            lookControllerOfCreature.AddValueToBloodController(0.18f);
        }

        if (type == TYPE.MINE_BLOCK)
        {
            NpcJobBuildComponentAction j = this.GetJob();

            if (j == null)
            {
                return;
            }

            TerrainJobMineBlock task = j.TerrainJobMineBlocks;

            if (task == null)
            {
                return;
            }

            if (task.TerrainRock != null)
            {
                ImpactManager.TrySpawnRightImactTerrainJob(this.Npc.NpcStatusController, task.TerrainRock.TerrainRockStatusController);
            }
            else
            {
                // A single-block task hits that block with the last argument true and returns; the
                // standing-two-levels-above case does the same.
                if (task.TerrainBlocks.Count <= 1)
                {
                    ImpactManager.TrySpawnRightImpactTerrainBlock(this.Npc.NpcStatusController, task.TerrainBlocks[0], null, true);
                    return;
                }

                if (this.Npc.NpcMoveController.GetCurrentTerrainBlock() != null
                    && task.TerrainBlockIndicator != null
                    && this.Npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex.y == task.TerrainBlockIndicator.TerrainBlockIndex.y + 2)
                {
                    ImpactManager.TrySpawnRightImpactTerrainBlock(this.Npc.NpcStatusController, task.TerrainBlocks[0], null, true);
                    return;
                }


                // Otherwise three blocks hit the middle one, index 1, and any other count hits
                // index 0; for example, two blocks hit index 0.
                ImpactManager.TrySpawnRightImpactTerrainBlock(this.Npc.NpcStatusController, task.TerrainBlocks.Count == 3 ? task.TerrainBlocks[1] : task.TerrainBlocks[0], null, false);
            }
        }

        // Blood is added to the NPC even when the linked component is destroyed. Otherwise the
        // component's action is triggered and the creature on its first slot also gets 0.18 blood.
        if (type == TYPE.BUTCHER)
        {
            CreatureLookController lookController = this.Npc.NpcLookController;
            lookController.AddValueToBloodController(0.18f);

            if (BMF.IsBCDestroyed(this.LinkedBuildComponent))
            {
                return;
            }

            this.LinkedBuildComponent.BCM.ColonistTriggerAction();

            Creature creatureOfSlot = LinkedBuildComponent.BCI.GetCreatureOnFirstSlot();

            if (creatureOfSlot == null)
            {
                return;
            }

            CreatureLookController lookControllerOfCreature = Creature.TryGetLookControllerOfCreature(creatureOfSlot);

            if (lookControllerOfCreature == null)
            {
                return;
            }

            lookControllerOfCreature.AddValueToBloodController(0.18f);
        }

        if (type == TYPE.ENTERTAINMENT)
        {
            CreatureLookController lookController = this.Npc.NpcLookController;

            if (BMF.IsBCDestroyed(this.LinkedBuildComponent))
            {
                return;
            }

            this.LinkedBuildComponent.BCM.ColonistTriggerAction();
        }

        if (type == TYPE.CRAFT)
        {
            if (BMF.IsBCDestroyed(this.LinkedBuildComponent))
            {
                return;
            }

            this.LinkedBuildComponent.BCM.ColonistTriggerAction();
        }

        if (type == TYPE.TABLE_DEFAULT)
        {
        }
    }

    /// <summary>
    /// With no matching tool item it returns early, skipping the immediate action animation and the
    /// hiding of the tool mesh. Otherwise the tool is spawned on the NPC's tool holder, its
    /// controller is taken, and its visibility matches the NPC.
    /// </summary>
    private void TryMakeGeneralPlaySpawnAction(TYPE type)
    {
        ItemCTool itemTool = ItemDataBase.GetItemCTByID<ItemCTool>(this.ToolKey);

        if (itemTool == null)
        {
            return;
        }

        this.Npc.NpcItemUseController.ItemHolderTool.GOItem = ItemCreator.TrySpawnItemOnToolHolder(itemTool.PrefabTool, this.Npc.NpcItemUseController.ItemHolderTool.Transform);
        this.Npc.NpcAnimationController.SetStateToolIdle(AnimTypeToolIdle, AnimStateToolIdle);

        if (this.Npc.NpcItemUseController.ItemHolderTool.GOItem != null)
        {
            this.CToolController = this.Npc.NpcItemUseController.ItemHolderTool.GOItem.GetComponent<CToolController>();
            this.SetVisible(this.Npc.currentVisibility);
        }

        // These four types start the action animation as soon as the tool is spawned, while timed
        // types start it from TryMakeAniamtionAction; DRINKING is in both lists.
        if (type == TYPE.TABLE_DEFAULT
            || type == TYPE.PLANT_SEED
            || type == TYPE.SUPPLYBAG
            || type == TYPE.DRINKING)
        {
            this.Npc.NpcAnimationController.TriggerTool(this.AnimTypeToolAction, this.AnimStateToolAction);
        }

        if (!BMF.IsBCDestroyed(this.LinkedBuildComponent))
        {
            this.LinkedBuildComponent.BCM.ToolMeshVisibleAction(false);
        }
    }

    /// <summary>
    /// Called once per cycle from UpdateCreatureEffectController; only these types animate on the
    /// timer.
    /// </summary>
    private void TryMakeAniamtionAction(TYPE type)
    {
        if (type == TYPE.BUTCHER
            || type == TYPE.CRAFT
            || type == TYPE.CUT_TREE
            || type == TYPE.BUTCHER_STATIC
            || type == TYPE.MINE_BLOCK
            || type == TYPE.CONSUME_DRINK
            || type == TYPE.DRINKING
            || type == TYPE.ENTERTAINMENT
           )
        {
            this.Npc.NpcAnimationController.TriggerTool(this.AnimTypeToolAction, this.AnimStateToolAction);
        }
    }

    /// <summary>
    /// Starts the action animation at once, whatever the type and timer state.
    /// </summary>
    public void TryMakeAniamtionActionFromOutside()
    {
        this.Npc.NpcAnimationController.TriggerTool(this.AnimTypeToolAction, this.AnimStateToolAction);
    }

    /// <summary>
    /// Destroys the held tool, returns to the default tool animation, and shows the linked
    /// component's tool mesh again if the component still exists.
    /// </summary>
    private void TryMakeGeneralStopAction(TYPE type)
    {
        this.Npc.NpcItemUseController.ItemHolderTool.Destroy();
        this.Npc.NpcAnimationController.SetStateToolDefault();

        if (BMF.IsBCDestroyed(this.LinkedBuildComponent))
        {
            return;
        }

        this.LinkedBuildComponent.BCM.ToolMeshVisibleAction(true);
    }
}
