/*
 * Empty component marking the loading sub-panel that the save/load panel toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISaveLoadLoadingPanelScript : MonoBehaviour
{
}
