using TMPro;
using UnityEngine;

/// <summary>
/// The icon over a bed slot (one per BedNpcSlot): the name of the colonist the slot is assigned to,
/// or nothing while it is free. It follows the slot's assignment and sits in world space over the
/// bed.
/// </summary>
public class UIIconNpcAssignedPanelScript : MonoBehaviour
{
    [SerializeField] private GameObject goAssigned = null;
    [SerializeField] private GameObject goFree = null;
    [SerializeField] private TextMeshProUGUI textName = null;
    [SerializeField] private Vector3 positionOffset = Vector3.up;

    public BedNpcSlot BedNpcSlot;
    public Npc ShownNpc;

    public void ReInit(BedNpcSlot bedNpcSlot)
    {
        BedNpcSlot = bedNpcSlot;
        ShowNpc(bedNpcSlot != null ? bedNpcSlot.ReferencedNpc : null);
    }

    private void ShowNpc(Npc npc)
    {
        ShownNpc = npc;
        bool isAssigned = npc != null;
        if (goAssigned != null)
        {
            goAssigned.SetActive(isAssigned);
        }
        if (goFree != null)
        {
            goFree.SetActive(!isAssigned);
        }
        if (textName != null)
        {
            textName.text = isAssigned ? npc.CreatureControlInfo.FirstName : string.Empty;
        }
    }

    private void LateUpdate()
    {
        if (BedNpcSlot == null)
        {
            return;
        }
        if (BedNpcSlot.ReferencedNpc != ShownNpc)
        {
            ShowNpc(BedNpcSlot.ReferencedNpc);
        }
        if (BedNpcSlot.BuildComponent != null)
        {
            transform.position = BedNpcSlot.BuildComponent.transform.position + positionOffset;
        }
    }
}
