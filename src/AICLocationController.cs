using UnityEngine;

/// <summary>
/// Where an npc group stays (TerrainBlockTarget) and how long its members wait there between
/// their walks: WaitTimes for the group, WaitTimesCaptive for its captives, each a (min, max)
/// range in seconds from the group's create info.
/// </summary>
public class AICLocationController
{
    public TerrainBlock TerrainBlockTarget;

    public Vector2 WaitTimes = new Vector2(30f, 60f);

    public Vector2 WaitTimesCaptive = new Vector2(20f, 35f);

    /// <summary>
    /// A wait in seconds picked from WaitTimes with the network random, so every peer picks the same.
    /// </summary>
    public float GetWaitTime()
    {
        return TRandom.Range(WaitTimes);
    }

    public float GetWaitTimeCaptives()
    {
        return TRandom.Range(WaitTimesCaptive);
    }

    public SaveAICLocationController Save()
    {
        SaveAICLocationController save = new SaveAICLocationController();
        save.TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(TerrainBlockTarget);
        save.WaitTimes = WaitTimes;
        save.WaitTimesCaptive = WaitTimesCaptive;
        return save;
    }

    public void Load(SaveAICLocationController save)
    {
        TerrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlockTarget);
        WaitTimes = save.WaitTimes;
        WaitTimesCaptive = save.WaitTimesCaptive;
    }
}
