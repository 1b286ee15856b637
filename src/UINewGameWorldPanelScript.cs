using UnityEngine;

/// <summary>
/// World page of the new game menu: the terrain map on which every player picks a start position.
/// </summary>
public class UINewGameWorldPanelScript : MonoBehaviour
{
    [SerializeField] public UINewGameWorldTerrainMapPanelScript UINewGameWorldTerrainMapPanelScript;

    /// <summary>
    /// Redraws the start marks after a player's start position changed.
    /// </summary>
    public void ResetStartPositions()
    {
        UINewGameWorldTerrainMapPanelScript.ResetStartPositions();
    }
}
