using UnityEngine;

/// <summary>
/// Tools section of a colonist's top row: whether the colonist carries a tool.
/// </summary>
public class UITopNpcSectionToolsPanelScript : MonoBehaviour
{
    [SerializeField] private GameObject goTool = null;

    public bool HasTool;

    public void ReInit(Npc npc)
    {
        HasTool = npc.NpcItemUseController.ItemHolderTool != null;
        if (goTool != null)
        {
            goTool.SetActive(HasTool);
        }
    }
}
