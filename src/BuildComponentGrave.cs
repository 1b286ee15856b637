using System;

/// <summary>
/// A grave. It can be reserved for (linked to) a colonist, the one to be buried in it.
/// </summary>
public class BuildComponentGrave : BuildComponent
{
    public enum GRAVE_TYPE { CHEAP, NORMAL, EXPENSIVE }

    /// <summary>
    /// The colonist the grave is kept for, null when free.
    /// </summary>
    public Npc LinkedNpc;

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives CHEAP, the kind an
    /// omitted key stands for.
    /// </summary>
    public static GRAVE_TYPE GetGraveTypeOfKey(string key)
    {
        try
        {
            return (GRAVE_TYPE)Enum.Parse(typeof(GRAVE_TYPE), key.ToUpper());
        }
        catch
        {
            return GRAVE_TYPE.CHEAP;
        }
    }

    /// <summary>
    /// A colonist removed from the game frees the graves kept for it.
    /// </summary>
    public static void UnlinkOnDestroy(Npc npc)
    {
        if (npc == null || MainManager.BuildingManager == null)
        {
            return;
        }
        foreach (BuildComponentGrave grave in MainManager.BuildingManager.BuildComponentsGrave)
        {
            if (grave.LinkedNpc == npc)
            {
                grave.LinkedNpc = null;
                PlayerBuildComponentController.TryReInitBuildComponent(grave);
            }
        }
    }
}
