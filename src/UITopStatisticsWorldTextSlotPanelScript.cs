/*
 * Holds the text fields of one statistics row, filled by slot index.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UITopStatisticsWorldTextSlotPanelScript : MonoBehaviour {
    [SerializeField]
    public List<TextMeshProUGUI> Texts = new List<TextMeshProUGUI>();
}
