using UnityEngine;

/// <summary>
/// The materials a terrain zone is drawn with: its area, its outline and the raised outline shown
/// while it is selected.
/// </summary>
[System.Serializable]
public class TerrainZoneMaterialInfo
{
    public Material MaterialZone;
    public Material MaterialBorder;
    public Material MaterialBorderSelected;
}
