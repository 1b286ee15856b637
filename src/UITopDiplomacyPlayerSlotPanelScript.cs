/*
 * Fills one diplomacy row from an AIPlayer: its panel colour, its title, and the diplomacy type
 * between the main owner and that player's owner, shown as both text and colour.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UITopDiplomacyPlayerSlotPanelScript : MonoBehaviour
{
    [SerializeField]
    private Image imageIcon;
    [SerializeField]
    private Image imageColor;
    [SerializeField]
    private TextMeshProUGUI textName;
    [SerializeField]
    private TextMeshProUGUI textDiplomacyStatus;

    public void ReInit (AIPlayer aiPlayer)
    {
        imageColor.color = aiPlayer.AIPlayerMaterialContainer.MCs.ColorNamePanels;
        textName.text = aiPlayer.Title;
        // The diplomacy type is looked up twice, once for the message and once for the colour.
        textDiplomacyStatus.text = AIPlayerManager.GetMsgDiplomacyType(AIPlayerManager.GetDiplomacyType(NTSettings.MAIN_OWNER_ID, aiPlayer.OwnerID));
        textDiplomacyStatus.color = AIPlayerManager.GetColorDiplomacyType(AIPlayerManager.GetDiplomacyType(NTSettings.MAIN_OWNER_ID, aiPlayer.OwnerID));
    }
}
