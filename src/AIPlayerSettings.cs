using UnityEngine;

/// <summary>
/// The last camera and view settings another human player sent (where he looks, which transparency
/// and explorer modes he uses), so his view can be shown to the others.
/// </summary>
public class AIPlayerSettings
{
    public Vector3 Position = Vector3.zero;

    public Quaternion Rotation = Quaternion.identity;

    public byte ExplorerMode;

    public byte BuildTransparentMode;

    public int BuildTransparentLayer;

    public int CaveTransparentLayer;

    public byte TransparentMode;

    /// <summary>
    /// Game time of the last update; -1 until the first one arrives.
    /// </summary>
    public long TimeStampLastUpdate = -1;

    public void UpdateFromNTS(NTS_PlayerSettingsUpdate nts)
    {
        this.Position = nts.Position;
        this.Rotation = nts.Rotation;
        this.ExplorerMode = nts.ExplorerMode;
        this.BuildTransparentMode = nts.BuildTransparentMode;
        this.BuildTransparentLayer = nts.BuildTransparentLayer;
        this.CaveTransparentLayer = nts.CaveTransparentLayer;
        this.TransparentMode = nts.TransparentMode;
        this.TimeStampLastUpdate = NTTimeManager.NTTimeGame;
    }
}
