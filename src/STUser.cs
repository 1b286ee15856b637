/*
 * Holds one Steam account's ID, name, persona state, avatar sprite and lobby flags; Init stores
 * the ID in both forms and ReInitValues re-reads name and state from SteamFriends.
 */
using Steamworks;
using UnityEngine;

public class STUser {
    public ulong SteamID;
    public CSteamID CSteamID;
    public Sprite SpriteAvatarMedium = null;
    public string Name;
    public EPersonaState EPersonaState;
    public bool IsInLobby;
    public bool IsToDelete;
    public bool IsToUpdate;

    public void Init(CSteamID cSteamID) {
        CSteamID = cSteamID;
        SteamID = CSteamID.m_SteamID;

        ReInitValues();
    }

    public void ReInitValues() {
        Name = SteamFriends.GetFriendPersonaName(CSteamID);
        EPersonaState = SteamFriends.GetFriendPersonaState(CSteamID);
    }
}
