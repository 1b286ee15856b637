/*
 * Tracks whether and how an NPC can be interacted with. Its state covers the dialog icon, the
 * interaction type, one AIDialogController per player ID, an interaction lock and the NPC's memory
 * of other NPCs. Init must run first, because Load, SetUpAIDialog and the query methods all read
 * the Npc it stores. SetUpAIDialog fills the dialog controllers, LinkAIEventInteraction points
 * them all at one event, and UpdateNpcInteractController ticks them. The query methods use the
 * linked group event, the flags and the controllers to decide whether interaction is allowed or
 * its icon is shown, and Save and Load round-trip all of this state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NpcInteractController : CreatureInteractController
{
    public bool IsOnWayToInteraction;
    public bool IsInteracting;
    public bool IsDefaultDialog;
    public UIIconNpcNamePanelScript.DIALOG_ICON_TYPE DialogIconType;
    public INTERACT_TYPE InteractType;

    public enum INTERACT_TYPE : int
    {
        DEFAULT,
        COLONIST_REQUEST,
        WANDERER_BARTER,
        TRADER_WEAPONS,
        TRADER_FOOD,
        TRADER_MATERIALS,
        TRADER_SPECIAL,
        TRADER_SUSPICIOUS,
        TRADER_COLONISTS,
        TRADE_ITEM
    }

    public bool IsKeepIconAfterEvent;


    /// <summary>
    /// Keyed by player ID. Save stores only the values, and Load rebuilds the keys from each saved
    /// controller's AIPlayerIDTarget.
    /// </summary>
    public Dictionary<int, AIDialogController> AIDialogControllers = new Dictionary<int, AIDialogController>(); // key: Player ID

    public NpcRememberController NpcRememberController = new NpcRememberController();

    /// <summary>
    /// Upper-cases the key and parses it as an enum name, so "trader_food" gives TRADER_FOOD.
    /// Enum.Parse also accepts numeric text, so "4" gives TRADER_FOOD as well. Unknown names, empty
    /// text and a null key (which fails at ToUpper) all fall back to DEFAULT.
    /// </summary>
    public static INTERACT_TYPE GetInteractTypeOfKey(string key)
    {
        try
        {
            return (NpcInteractController.INTERACT_TYPE) System.Enum.Parse(typeof(NpcInteractController.INTERACT_TYPE), key.ToUpper());
        }
        catch
        {
            return NpcInteractController.INTERACT_TYPE.DEFAULT;
        }
    }

    /// <summary>
    /// Builds the language key from the lower-cased enum name, so TRADER_FOOD looks up
    /// "ui_ingame_npcinteracttype_trader_food".
    /// </summary>
    public static string GetInteractTypeMsg(NpcInteractController.INTERACT_TYPE interactType)
    {
        return LanguageManager.GetEntry("ui_ingame_npcinteracttype_" + interactType.ToString().ToLower());
    }

    public TProgressLock TProgressLockInteract = new TProgressLock();

    public Npc Npc
    {
        get; private set;
    }
    public void Init(Npc npc)
    {
        this.Npc = npc;
    }
    /// <summary>
    /// Init must have set Npc first. Dictionary.Add throws if two saved controllers share an
    /// AIPlayerIDTarget or if the key is already present, so Load expects a freshly created
    /// controller.
    /// </summary>
    public void Load(SaveNpcInteractController save)
    {
        LoadBase(save);

        foreach (SaveAIDialogController saveAIDialogController in save.SaveAIDialogControllers)
        {
            AIDialogController aIDialogControllers = new AIDialogController();
            aIDialogControllers.Load(Npc, saveAIDialogController);

            this.AIDialogControllers.Add(saveAIDialogController.AIPlayerIDTarget, aIDialogControllers);
        }

        NpcRememberController.Load(save.SaveNpcRememberController);
        
        this.DialogIconType = save.DialogIconType;
        this.IsOnWayToInteraction = save.IsOnWayToInteraction;
        this.IsInteracting = save.IsInteracting;
        this.IsDefaultDialog = save.IsDefaultDialog;
        this.InteractType = save.InteractType;
        this.IsKeepIconAfterEvent = save.IsKeepIconAfterEvent;

        // The icon is reapplied only when the NPC has a name panel, but DialogIconType is restored
        // either way.
        if(Npc.UIIconNpcNamePanelScript != null)
        {
            Npc.UIIconNpcNamePanelScript.SetQMSSprite(this.DialogIconType);
        }
    }
    public SaveNpcInteractController Save()
    {
        SaveNpcInteractController save = new SaveNpcInteractController
        {
            SaveNpcRememberController = NpcRememberController.Save(),

            IsOnWayToInteraction = this.IsOnWayToInteraction,
            IsInteracting = this.IsInteracting,
            IsDefaultDialog = this.IsDefaultDialog,
            DialogIconType = this.DialogIconType,
            InteractType = this.InteractType,
            IsKeepIconAfterEvent = this.IsKeepIconAfterEvent            
        };

        foreach (KeyValuePair <int, AIDialogController> pair in this.AIDialogControllers)
        {
            save.SaveAIDialogControllers.Add(pair.Value.Save());
        }

        SaveBase(save);

        return save;
    }

    /// <summary>
    /// Returns null when no controller exists for that player ID, and the query methods treat that
    /// as no interaction.
    /// </summary>
    public AIDialogController GetAIDialogController(int aiPlayerID, bool rightID)
    {
        if (AIDialogControllers.ContainsKey(aiPlayerID))
        {
            return AIDialogControllers[aiPlayerID];
        }
        else
        {
            return null;
        }

    }

    public void UpdateNpcInteractController()
    {
        foreach(KeyValuePair<int,AIDialogController> pair in AIDialogControllers)
        {
            pair.Value.Update();
        }
    }

    /// <summary>
    /// NONE is filtered out here, so no client call is made for it. Other actions are sent with the
    /// controller's EventID, and the action and type are narrowed to byte.
    /// </summary>
    public void DialogActionOnClient(AIDialogController aiDialogController, AIDialogManager.ACTION_TYPE actionType, int actionValue, int type)
    {
        if((int) actionType == (int) AIDialogManager.ACTION_TYPE.NONE)
        {
            return;
        }
            
        AIEventManager.UIAIEventInteractionActionClient(aiDialogController.EventID, (byte)actionType, actionValue, (byte) type);
    }

    /// <summary>
    /// Points every per-player controller at the same event and resets each one, so every player's
    /// dialog starts over for that event.
    /// </summary>
    public void LinkAIEventInteraction(AIEventInteraction aiEvent)
    {
        foreach (KeyValuePair<int, AIDialogController> pair in this.AIDialogControllers)
        {
            pair.Value.EventID = aiEvent.EventID;
            pair.Value.Reset();
        }
    }

    /// <summary>
    /// Creates one controller for each ID in AIPlayerManager.PlayerOwnerIDs, using keyMainPlayer
    /// for IDs listed in mainPlayers and keyOtherPlayer for the rest. For example, owners {0, 1}
    /// with mainPlayers [0] give player 0 the main key and player 1 the other key. Add throws on an
    /// ID already present, so a second call needs the dictionary cleared first.
    /// </summary>
    public void SetUpAIDialog(string iconType, string interactType, bool isKeepIconAfterEvent, string keyMainPlayer, string keyOtherPlayer, List<int> mainPlayers, bool isDefault)
    {
        this.InteractType = GetInteractTypeOfKey(interactType);

        this.IsKeepIconAfterEvent = isKeepIconAfterEvent;

        // Without a name panel, DialogIconType keeps its earlier value instead of the one named by
        // iconType.
        if (Npc.UIIconNpcNamePanelScript != null)
        {
            this.DialogIconType = UIIconNpcNamePanelScript.GetDialogIconTypeOfKey(iconType);
            Npc.UIIconNpcNamePanelScript.SetQMSSprite(this.DialogIconType);
        }

        foreach (int key in AIPlayerManager.PlayerOwnerIDs)
        {
            if (mainPlayers.Contains(key))
            {
                AIDialogController aIDialogBoxUtility = new AIDialogController();
                aIDialogBoxUtility.Init(this.Npc, keyMainPlayer, key);

                this.AIDialogControllers.Add(key, aIDialogBoxUtility);

            }
            else
            {
                AIDialogController aIDialogBoxUtility = new AIDialogController();
                aIDialogBoxUtility.Init(this.Npc, keyOtherPlayer, key);

                this.AIDialogControllers.Add(key, aIDialogBoxUtility);

            }

        }
        this.IsDefaultDialog = isDefault;
    }

    /// <summary>
    /// Only an NPC driven by AIControllerNpcGroup has a linked event; any other controller, or
    /// none, gives null.
    /// </summary>
    public AIEvent GetLinkedEvent()
    {
        if(Npc.AIController is AIControllerNpcGroup aiControllerNpcEventGroup)
        {
            return AIEventManager.GetAIEventByID(aiControllerNpcEventGroup.EventID);
        }

        return null;
    }

    /// <summary>
    /// Returns "-" when no event is linked.
    /// </summary>
    public string GetTimeLeft()
    {
        AIEvent aiEvent = GetLinkedEvent();

        if(aiEvent != null)
        {
            return aiEvent.TimeLeft();
        }

        return "-";
    }

    /// <summary>
    /// The checks run in order and the first failing one returns false: no AI controller, no linked
    /// event, no dialog controller for this player, or the NPC reports interaction as blocked.
    /// </summary>
    public bool IsInteractionAllowed(int aiPlayerID)
    {
        if (this.Npc.AIController == null)
        {
            return false;
        }

        AIEvent aiEvent = GetLinkedEvent();

        if (aiEvent == null)
        {
            return false;
        }

        if(GetAIDialogController(aiPlayerID, false) == null)
        {
            return false;
        }

        if(Npc.IsInteractionBlocked())
        {
            return false;
        }

        return true;
       
    }

    public bool IsInteractionVisible()
    {
        // A default dialog is never shown, even when IsKeepIconAfterEvent is set.
        if (this.IsDefaultDialog)
        {
            return false;
        }

        // A kept icon stays visible even without a linked event or a controller for the main
        // owner.
        if (this.IsKeepIconAfterEvent == true)
        {
            return true;
        }

        AIEvent aiEvent = GetLinkedEvent();

        if (aiEvent == null)
        {
            return false;
        }

        if (GetAIDialogController(NTSettings.MAIN_OWNER_ID , false) == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns true for a kept icon on an NPC whose attack controller targets the main owner.
    /// Otherwise the linked event decides, and the result is false when no event is linked.
    /// </summary>
    public bool IsInteractionMainPlayer()
    {
        if(IsKeepIconAfterEvent && Npc.AIController is AIControllerNpcAttack && ((AIControllerNpcAttack) Npc.AIController).AIPlayerTarget.OwnerID == NTSettings.MAIN_OWNER_ID)
        {
            return true;
        }

        AIEvent aiEvent = GetLinkedEvent();

        if (aiEvent == null)
        {
            return false;
        }

        return aiEvent.IsAffectedByMainPlayer();
    }

    /// <summary>
    /// IsLocked, GetLockObject and LockInteraction all pass straight through to
    /// TProgressLockInteract.
    /// </summary>
    public bool IsLocked()
    {
        return TProgressLockInteract.IsLocked();
    }
    public object GetLockObject()
    {
        return TProgressLockInteract.GetReferencedObject();
    }
    public void LockInteraction(object referencedObject, bool value, int ownerID)
    {
        TProgressLockInteract.SetLockedNT(referencedObject, value , ownerID);
    }
    
    /// <summary>
    /// Adds an entry only if the NPC is not yet known; an existing entry keeps its flags.
    /// </summary>
    public void AddRememberInfo(Npc npc)
    {
        var remberInfo = this.NpcRememberController.TryAddEntry(npc);
    }
    /// <summary>
    /// The name and colony flags are only ever set to true in this class; nothing here clears them.
    /// </summary>
    public void AddRememberInfoName(Npc npc)
    {
        var remberInfo = this.NpcRememberController.TryAddEntry(npc);
        remberInfo.IsRememberName = true;
    }
    public void AddRememberInfoColony(Npc npc)
    {
        var remberInfo = this.NpcRememberController.TryAddEntry(npc);
        remberInfo.IsRememberColony = true;
    }

    /// <summary>
    /// Any entry counts as remembered, whatever its IsRemember flag holds.
    /// </summary>
    public bool IsRememberNpc(Npc npc)
    {
        var remberInfo = this.NpcRememberController.TryGetEntry(npc);

        return remberInfo == null ? false : true;
    }
    public bool IsRememberNpcName(Npc npc)
    {
        var remberInfo = this.NpcRememberController.TryGetEntry(npc);

        return remberInfo == null ? false : remberInfo.IsRememberName;
    }
    public bool IsRememberNpcColony(Npc npc)
    {
        var remberInfo = this.NpcRememberController.TryGetEntry(npc);

        return remberInfo == null ? false : remberInfo.IsRememberColony;
    }
}
