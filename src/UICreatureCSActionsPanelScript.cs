/*
 * Runs a creature's actions panel: combat toggles for an NPC, plus an overtake button and
 * transport-type controls for the item container linked to a dead creature. Init must run once to
 * wire the transport-type panel's two callbacks. ReInit(Creature) then runs for each shown
 * creature and recomputes linkedItemContainer before the overtake and transport widgets read it.
 * Toggle buttons flip a flag on the NPC's combat controller, send the update, play a click chosen
 * by the new value, and redraw through ReInit(Npc). Transport-type buttons send the change and
 * redraw through ReInit(Creature).
 */
using UnityEngine;
using UnityEngine.UI;

public class UICreatureCSActionsPanelScript : MonoBehaviour
{
    [SerializeField]
    public UIMainSelectButtonPanelScript UISelectButtonIsInCombatState;
    [SerializeField]
    public UIMainSelectButtonPanelScript UISelectButtonCombatShootAnimals;
    [SerializeField]
    public UIMainSelectButtonPanelScript UISelectButtonCombatAttackOwnBCs;

    [SerializeField]
    private UIMainSelectButtonPanelScript uiButtonOverTake;
    [SerializeField]
    private UIItemTransportTypePanelScript uiItemTransportTypePanelScript;

    [SerializeField]
    private Image imageLineOptions;
    [SerializeField]
    private RectTransform rectransformOptions;

    /// <summary>
    /// This is set only while the current creature has a status controller reporting it dead;
    /// otherwise it is null. A null value hides both the overtake button and the transport-type
    /// panel.
    /// </summary>
    private ItemContainer linkedItemContainer;

    public Creature CreatureCurrent;

    /// <summary>
    /// This is assigned only by ReInit(Npc) and is not cleared when an animal is shown, so the
    /// button handlers act on the last NPC passed in.
    /// </summary>
    public Npc NpcCurrent;


    public void Init()
    {
        // The callbacks are passed in the order forbid, then priority.
        uiItemTransportTypePanelScript.Init(
            new System.Action(ButtonActionItemTransportTypeForbid),
            new System.Action(ButtonActionItemTransportTypePriority)
        );
    }

    public void ReInit(Creature creature)
    {
        this.CreatureCurrent = creature;

        // ReInitOverTake must run first, because UpdateOverTakeImage and UpdateTransportType both
        // read the linkedItemContainer it sets.
        ReInitOverTake();
        UpdateOverTakeImage();
        UpdateTransportType();

        // An Npc gets the combat-toggle overload and an Animal gets the overload that hides the
        // options. Any other creature type touches neither.
        if (creature is Npc)
        {
            ReInit(creature as Npc);
        }
        if (creature is Animal)
        {
            ReInit(creature as Animal);
        }
    }

    private void ReInitOverTake()
    {
        // The field is reset first, so a living creature, a null creature or a missing status
        // controller all leave it null.
        linkedItemContainer = null;

        if (CreatureCurrent == null)
        {
            return;
        }

        StatusController statusController = Creature.TryGetStatusControllerOfCreature(CreatureCurrent);
        if (statusController == null || statusController.IsDead() == false)
        {
            return;
        }

        MoveController moveController = Creature.TryGetMoveControllerOfCreature(CreatureCurrent);
        linkedItemContainer = moveController.MoveControllerAsItemInfo.LinkedItemContainer;
    }

    private void ReInit(Animal animal)
    {
        UISelectButtonIsInCombatState.gameObject.SetActive(false);

        rectransformOptions.gameObject.SetActive(false);
        imageLineOptions.enabled = false;
    }

    private void ReInit(Npc npc)
    {
        this.NpcCurrent = npc;

        // Each select button is drawn to match the current value of its combat flag.
        UISelectButtonIsInCombatState.SwitchObjectImage(NpcCurrent.CreatureCombatController.IsInCombatState);
        UISelectButtonCombatShootAnimals.SwitchObjectImage(NpcCurrent.CreatureCombatController.CombatViewController.IsSearchAnimalsMain);
        UISelectButtonCombatAttackOwnBCs.SwitchObjectImage(NpcCurrent.CreatureCombatController.IsAttackingOwnBCs);

        // The layout is rebuilt immediately so that the options' sizeDelta is current before its
        // width is copied onto the divider line. The line keeps its own height.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectransformOptions);
        imageLineOptions.rectTransform.sizeDelta = new Vector2(rectransformOptions.sizeDelta.x, imageLineOptions.rectTransform.sizeDelta.y);

        // isRealNpc is false when interaction is blocked, or when the NPC is not the main owner's
        // and IS_MAIN_CONTROL_HOSTILE_NPCS is false. For example, a foreign NPC with that setting
        // off hides the combat toggle, the options and the line.
        bool isRealNpc = !(NpcCurrent.IsInteractionBlocked() || (NpcCurrent.NTIdentity.IsMainOwner() == false && Settings.IS_MAIN_CONTROL_HOSTILE_NPCS == false));
        {
            UISelectButtonIsInCombatState.gameObject.SetActive(isRealNpc);
            rectransformOptions.gameObject.SetActive(isRealNpc);
            imageLineOptions.enabled = isRealNpc;
        }
    }

    /// <summary>
    /// The button argument is not read. The state change is left to CombatManager, and this handler
    /// does no local redraw.
    /// </summary>
    public void ButtonActionSetWatchState(UIMainSelectButtonPanelScript uiButtonCheckMark)
    {
        if (NpcCurrent == null)
        {
            return;
        }
        if (NpcCurrent.IsInteractionBlocked())
        {
            return;
        }
        CombatManager.SetNpcCombatWatchStateClient(NpcCurrent);
    }

    public void ButtonActionAttackOwnBCs(UIMainSelectButtonPanelScript uiButtonCheckMark)
    {
        if (NpcCurrent == null)
        {
            return;
        }
        if (NpcCurrent.IsInteractionBlocked())
        {
            return;
        }

        // The flag is flipped locally before NTSendCSUpdateClient, so the sent update carries the
        // new value. The sound then follows that value: the plain click when it is on, the deep
        // click when it is off.
        NpcCurrent.CreatureCombatController.IsAttackingOwnBCs = !NpcCurrent.CreatureCombatController.IsAttackingOwnBCs;
        NpcCurrent.CreatureCombatController.NTSendCSUpdateClient();

        if (NpcCurrent.CreatureCombatController.IsAttackingOwnBCs)
        {
            AudioKeys.PlayWithOutRandom("aui_ui_click00");
        }
        else
        {
            AudioKeys.PlayWithOutRandom("aui_ui_click00_deep");
        }

        // The redraw makes the toggle image reflect the flipped flag.
        ReInit(NpcCurrent);
    }

    public void ButtonActionShootAnimals(UIMainSelectButtonPanelScript uiButtonCheckMark)
    {
        if (NpcCurrent == null)
        {
            return;
        }
        if (NpcCurrent.IsInteractionBlocked())
        {
            return;
        }

        // This works the same way as the attack-own toggle, but flips IsSearchAnimalsMain on the
        // view controller.
        NpcCurrent.CreatureCombatController.CombatViewController.IsSearchAnimalsMain = !NpcCurrent.CreatureCombatController.CombatViewController.IsSearchAnimalsMain;
        NpcCurrent.CreatureCombatController.NTSendCSUpdateClient();

        if (NpcCurrent.CreatureCombatController.CombatViewController.IsSearchAnimalsMain)
        {
            AudioKeys.PlayWithOutRandom("aui_ui_click00");
        }
        else
        {
            AudioKeys.PlayWithOutRandom("aui_ui_click00_deep");
        }

        ReInit(NpcCurrent);
    }

    public void ButtonActionCancelNpcJob()
    {
        if (NpcCurrent.IsInteractionBlocked())
        {
            return;
        }
    }

    public void ButtonActionOverTake()
    {
        // The overtake request is sent first. The visibility is then recomputed, so the button
        // hides once IsItemContainerOverTakeWFSV reports the container.
        ItemContainerManager.TrySendOverTakeItemContainerClient(linkedItemContainer);
        UpdateOverTakeImage();
        AudioKeys.Play("aui_ui_click00");
    }

    private void UpdateOverTakeImage()
    {
        // The button shows only when all three conditions hold: a linked container exists,
        // AIPlayerManager allows overtake from the container's owner to NTSettings.MAIN_OWNER_ID,
        // and IsItemContainerOverTakeWFSV returns false.
        uiButtonOverTake.gameObject.SetActive(linkedItemContainer != null
            && AIPlayerManager.IsItemOvertakeAllowed(linkedItemContainer.NTIdentity.OwnerID, NTSettings.MAIN_OWNER_ID)
            && ItemContainerManager.IsItemContainerOverTakeWFSV(linkedItemContainer) == false
        );
    }

    private void UpdateTransportType()
    {
        if (linkedItemContainer == null)
        {
            uiItemTransportTypePanelScript.gameObject.SetActive(false);
            return;
        }

        // The panel is visible only for containers the main owner holds, but its ReInit still runs
        // either way, so its contents match the current container.
        uiItemTransportTypePanelScript.gameObject.SetActive(linkedItemContainer.NTIdentity.IsMainOwner() == true);
        uiItemTransportTypePanelScript.ReInit(linkedItemContainer.ItemSlot.ItemUnit, linkedItemContainer);
    }

    private void ButtonActionItemTransportTypeForbid()
    {
        if (linkedItemContainer == null)
        {
            return;
        }
        // Both transport buttons call the same method and differ only in the enum value. The full
        // ReInit(CreatureCurrent) then rereads the container and refreshes every widget.
        ItemFunctions.NTChangeItemContainerTransportTypeForbidClient(linkedItemContainer, ItemFunctions.ITEM_TRANSPORT_TYPE.FORBIDDEN);
        ReInit(CreatureCurrent);
    }

    private void ButtonActionItemTransportTypePriority()
    {
        if (linkedItemContainer == null)
        {
            return;
        }
        ItemFunctions.NTChangeItemContainerTransportTypeForbidClient(linkedItemContainer, ItemFunctions.ITEM_TRANSPORT_TYPE.PRIORITY);
        ReInit(CreatureCurrent);
    }
}
