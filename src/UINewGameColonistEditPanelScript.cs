using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Edit panel of the selected start colonist in the new game menu: its name and passport
/// picture, and whether its skills stay within the allowed levels.
/// </summary>
public class UINewGameColonistEditPanelScript : MonoBehaviour
{
    [SerializeField] private GameObject goContent = null;
    [SerializeField] private TextMeshProUGUI textName = null;
    [SerializeField] private Image imagePassport = null;
    [SerializeField] private GameObject goSkillsInvalid = null;

    /// <summary>
    /// The colonist shown; set by UINewGameColonistsPanelScript when one is selected.
    /// </summary>
    public NpcMainMenuInitInfo NpcMainMenuInitInfo;

    public void ReInit()
    {
        bool isShown = NpcMainMenuInitInfo != null;
        if (goContent != null)
        {
            goContent.SetActive(isShown);
        }
        if (!isShown)
        {
            return;
        }
        if (textName != null)
        {
            textName.text = NpcMainMenuInitInfo.NpcInitInfo.FirstName + " " + NpcMainMenuInitInfo.NpcInitInfo.LastName;
        }
        if (imagePassport != null)
        {
            imagePassport.sprite = NpcMainMenuInitInfo.SpritePassportHead;
        }
        if (goSkillsInvalid != null)
        {
            goSkillsInvalid.SetActive(!NpcMainManager.IsStartSkillsValid(NpcMainMenuInitInfo));
        }
    }
}
