using TMPro;
using UnityEngine;

/// <summary>
/// The part of the event info panel shown for an interaction event (AIEventInteraction) instead of
/// the general info: the faces and names of the colonist who started it and of the one he turned
/// to.
/// </summary>
public class UIEventInfoInteractionPanelScript : MonoBehaviour
{
    [SerializeField] private UINpcFaceSetPanelScript uiNpcFaceSetInteractor = null;
    [SerializeField] private UINpcFaceSetPanelScript uiNpcFaceSetTarget = null;
    [SerializeField] private TextMeshProUGUI textInteractor = null;
    [SerializeField] private TextMeshProUGUI textTarget = null;

    public AIEventInteraction AIEventInteraction;

    public void ReInit(AIEventInteraction aiEventInteraction)
    {
        AIEventInteraction = aiEventInteraction;
        ReInitNpc(uiNpcFaceSetInteractor, textInteractor, aiEventInteraction != null ? aiEventInteraction.NpcInteractor : null);
        ReInitNpc(uiNpcFaceSetTarget, textTarget, aiEventInteraction != null ? aiEventInteraction.NpcTarget : null);
    }

    /// <summary>
    /// A missing colonist (gone since the event began) hides his face and shows "-".
    /// </summary>
    private static void ReInitNpc(UINpcFaceSetPanelScript uiNpcFaceSet, TextMeshProUGUI text, Npc npc)
    {
        if (uiNpcFaceSet != null)
        {
            uiNpcFaceSet.gameObject.SetActive(npc != null);
            if (npc != null)
            {
                uiNpcFaceSet.ReInitFromCreature(npc, false);
            }
        }
        if (text != null)
        {
            text.text = npc != null ? npc.CreatureControlInfo.GetFullName() : "-";
        }
    }
}
