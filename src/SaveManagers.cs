using System;

/// <summary>
/// Part of SaveData for the managers that keep world state outside the map parts: the research of
/// each player and the pending build moves. SaveFunctions fills it and
/// LoadFunctions reads it back.
/// </summary>
[Serializable]
public class SaveManagers
{
    public SaveScienceManager SaveScienceManager = new SaveScienceManager();
    public SaveBuildMoveManager SaveBuildMoveManager = new SaveBuildMoveManager();
}
