using System;
using UnityEngine;

/// <summary>
/// Part of SaveData for one player: where the player's view was (position and rotation of the
/// player object) when the game was saved. SaveFunctions fills it and LoadFunctions puts the main
/// player back there.
/// </summary>
[Serializable]
public class SavePlayerContainer
{
    public int OwnerID;
    public Vector3 Position;
    public Quaternion Rotation = Quaternion.identity;
}
