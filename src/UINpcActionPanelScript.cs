using UnityEngine;

/// <summary>
/// Holds the in-world panels of colonist actions, as UIManager holds the panels: the job select
/// panel that NpcJobsSelectInfo shows over a target.
/// </summary>
public class UINpcActionPanelScript : MonoBehaviour
{
    [SerializeField] public UINpcActionJobSelectPanelScript UINpcActionJobSelectPanelScript;
}
