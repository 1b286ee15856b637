using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Colonists page of the new game menu: one button per start colonist (the first
/// NpcMainManager.START_NPC_COUNT of NpcMainManager.NpcMainMenuInitInfos) and the edit panel of the
/// selected one.
/// </summary>
public class UINewGameColonistsPanelScript : MonoBehaviour
{
    [SerializeField] public UINewGameColonistEditPanelScript UINewGameColonistEditPanelScript;
    /// <summary>
    /// One button per possible start colonist; the lists belong together by index.
    /// </summary>
    [SerializeField] private List<UIMainSelectButtonPanelScript> uiButtonsColonists = new List<UIMainSelectButtonPanelScript>();
    [SerializeField] private List<TextMeshProUGUI> textsColonists = new List<TextMeshProUGUI>();
    [SerializeField] private List<Image> imagesColonists = new List<Image>();

    public int CurrentIndex;

    /// <summary>
    /// Shows a button for each start colonist with its name and passport picture.
    /// </summary>
    public void ReInit()
    {
        int count = GetColonistCount();
        for (int i = 0; i < uiButtonsColonists.Count; i++)
        {
            bool isShown = i < count;
            if (uiButtonsColonists[i] != null)
            {
                uiButtonsColonists[i].gameObject.SetActive(isShown);
            }
            if (!isShown)
            {
                continue;
            }
            NpcMainMenuInitInfo info = NpcMainManager.NpcMainMenuInitInfos[i];
            if (i < textsColonists.Count && textsColonists[i] != null)
            {
                textsColonists[i].text = info.NpcInitInfo.FirstName;
            }
            if (i < imagesColonists.Count && imagesColonists[i] != null)
            {
                imagesColonists[i].sprite = info.SpritePassportHead;
            }
        }
        if (CurrentIndex >= count)
        {
            CurrentIndex = Mathf.Max(0, count - 1);
        }
    }

    /// <summary>
    /// Selects a start colonist (an index beyond the colonists selects the last one) and shows it
    /// in the edit panel.
    /// </summary>
    public void SetSelectedAtIndex(int index)
    {
        int count = GetColonistCount();
        CurrentIndex = count == 0 ? 0 : Mathf.Clamp(index, 0, count - 1);
        for (int i = 0; i < uiButtonsColonists.Count; i++)
        {
            if (uiButtonsColonists[i] != null)
            {
                uiButtonsColonists[i].SetSelected(i == CurrentIndex);
            }
        }
        UINewGameColonistEditPanelScript.NpcMainMenuInitInfo = count == 0 ? null : NpcMainManager.NpcMainMenuInitInfos[CurrentIndex];
        UINewGameColonistEditPanelScript.ReInit();
    }

    private static int GetColonistCount()
    {
        return Mathf.Min(NpcMainManager.START_NPC_COUNT, NpcMainManager.NpcMainMenuInitInfos.Count);
    }

    /// <summary>
    /// Opens the saved presets of this page, to load one or to save the current one.
    /// </summary>
    public void ButtonActionPattern(bool isLoad)
    {
        MainManager.UIManager.UIMainSavePatternPanelScript.ReInit(isLoad ? UIMainSavePatternPanelScript.MODE.LOAD : UIMainSavePatternPanelScript.MODE.SAVE, UIMainSavePatternPanelScript.TYPE.COLONISTS);
    }
}
