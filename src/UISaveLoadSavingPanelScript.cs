/*
 * Empty component marking the saving sub-panel that the save/load panel toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISaveLoadSavingPanelScript : MonoBehaviour
{
}
