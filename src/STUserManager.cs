/*
 * Keeps a dictionary, keyed by SteamID, of the local user and the immediate friends, and mirrors
 * each add, remove or change into the invite panel. Init registers the persona-change callback,
 * adds the local user and loads the friends. ReloadSTUsers syncs with the friend list by marking
 * every user and sweeping those still marked. Avatars load lazily: users whose image is not ready
 * are queued, and UpdateSTUserManager retries them every frame. Lobby flags are set from
 * STNetworkManager's chat updates and cleared in ResetToNull.
 */
using Steamworks;
using System.Collections.Generic;
using UnityEngine;

public static class STUserManager {

    #region Public

    /// <summary>
    /// Replaced in Init; OnLobbyEnter compares the lobby owner against this instance by reference.
    /// </summary>
    public static STUser STUserMain = new STUser();
    public static Dictionary<ulong, STUser> STUsers = new Dictionary<ulong, STUser>();

    #endregion

    private static Callback<PersonaStateChange_t> m_PersonaStateChange;
    /// <summary>
    /// Scratch list, so removals happen after the dictionary enumeration; removing during a foreach
    /// would throw.
    /// </summary>
    private static List<STUser> stUsersToDelete = new List<STUser>();
    /// <summary>
    /// Users whose avatar has not loaded yet; each entry stays until UpdateSTUser returns false.
    /// </summary>
    private static List<STUser> stUsersToCheckUpdate = new List<STUser>();

    /// <summary>
    /// Must run once, after Steam is initialized: a second call throws from Dictionary.Add because
    /// the local user's ID is already a key.
    /// </summary>
    public static void Init() {
        m_PersonaStateChange = Callback<PersonaStateChange_t>.Create(OnPersonaStateChange);

        STUserMain = new STUser();
        AddNewUser(STUserMain, SteamUser.GetSteamID());

        ReloadSTUsers();
    }

    public static STUser TryGetSTUser(ulong steamID) {
        if (STUsers.ContainsKey(steamID)) return STUsers[steamID];
        else return null;
    }

    private static void OnPersonaStateChange(PersonaStateChange_t callback) {
        if (!SteamManager.Initialized) return;
        if (!STUsers.ContainsKey(callback.m_ulSteamID)) return;

        STUser stUser = TryGetSTUser(callback.m_ulSteamID);
        if (stUser == null) return;

        // A change of name, status or online state re-reads the values and lets the panel reorder
        // the entry.
        if ((callback.m_nChangeFlags & (EPersonaChange.k_EPersonaChangeName | EPersonaChange.k_EPersonaChangeStatus | EPersonaChange.k_EPersonaChangeComeOnline | EPersonaChange.k_EPersonaChangeGoneOffline)) != 0) {
            stUser.ReInitValues();
            ReInitSTUser(stUser, true);
        }

        if ((callback.m_nChangeFlags & EPersonaChange.k_EPersonaChangeName) != 0) {
            stUser.ReInitValues();
            ReInitSTUser(stUser, true);
        }

        // The avatar is reset to the default sprite so that UpdateSTUser's check fetches it again,
        // and the user is queued for retries.
        if ((callback.m_nChangeFlags & EPersonaChange.k_EPersonaChangeAvatar) != 0) {
            stUser.SpriteAvatarMedium = MainManager.Constants.SPRITE_AVATAR_DEFAULT;
            stUsersToCheckUpdate.Add(stUser);
        }

        // A name change is also forwarded to the client manager.
        if ((callback.m_nChangeFlags & EPersonaChange.k_EPersonaChangeName) != 0) {
            MainManager.NetworkMainManager.NetworkClientManager.TryUpdateNTClientServer(callback.m_ulSteamID, stUser.Name);
        }
    }

    /// <summary>
    /// Example: with users {me, A, B} and friends now {A, C}, C is added, all four are marked, me
    /// and A are unmarked, and B is removed.
    /// </summary>
    public static void ReloadSTUsers() {
        int countFriends = SteamFriends.GetFriendCount(EFriendFlags.k_EFriendFlagImmediate);
        for (int i = 0; i < countFriends; i++) {
            CSteamID cSteamIDCurFriend = SteamFriends.GetFriendByIndex(i, EFriendFlags.k_EFriendFlagImmediate);
            if (!STUsers.ContainsKey(cSteamIDCurFriend.m_SteamID)) {
                AddNewUser(new STUser(), cSteamIDCurFriend);
            }
        }

        foreach (KeyValuePair<ulong, STUser> keyValuePairSTUser in STUsers) {
            keyValuePairSTUser.Value.IsToDelete = true;
        }

        STUserMain.IsToDelete = false;

        for (int i = 0; i < countFriends; i++) {
            // The indexer cannot miss here, because the first loop added every current friend.
            STUsers[SteamFriends.GetFriendByIndex(i, EFriendFlags.k_EFriendFlagImmediate).m_SteamID].IsToDelete = false;
        }

        stUsersToDelete.Clear();
        foreach (KeyValuePair<ulong, STUser> keyValuePairSTUser in STUsers) {
            if (keyValuePairSTUser.Value.IsToDelete) stUsersToDelete.Add(keyValuePairSTUser.Value);
        }

        foreach (STUser stUserToDelete in stUsersToDelete) {
            RemoveSTUser(stUserToDelete);
        }
    }

    /// <summary>
    /// Init runs first because the dictionary key comes from it. Dictionary.Add throws on a
    /// duplicate, so callers check the key before calling. The user is queued only if the avatar
    /// was not available.
    /// </summary>
    private static void AddNewUser(STUser stUser, CSteamID cSteamID) {
        stUser.Init(cSteamID);
        STUsers.Add(stUser.SteamID, stUser);
        MainManager.UIManager.UIMainPanelScript.UINetworkPanelScript.UINetworkSteamPanelScript.UINetworkSteamInvitePanelScript.AddSTUser(stUser);
        if (UpdateSTUser(stUser)) stUsersToCheckUpdate.Add(stUser);
    }

    private static void RemoveSTUser(STUser stUser) {
        STUsers.Remove(stUser.SteamID);
        MainManager.UIManager.UIMainPanelScript.UINetworkPanelScript.UINetworkSteamPanelScript.UINetworkSteamInvitePanelScript.RemoveSTUser(stUser);
    }

    public static void UpdateSTUserInLobby(ulong steamID, bool isInLobby) {
        STUser stUser = TryGetSTUser(steamID);
        if (stUser != null) {
            stUser.IsInLobby = isInLobby;
            ReInitSTUser(stUser, true);
        }
    }

    /// <summary>
    /// Only users currently flagged in the lobby are changed and redrawn.
    /// </summary>
    public static void ResetToNull() {
        foreach (KeyValuePair<ulong, STUser> keyValuePairSTUser in STUsers) {
            if (keyValuePairSTUser.Value.IsInLobby) {
                keyValuePairSTUser.Value.IsInLobby = false;
                ReInitSTUser(keyValuePairSTUser.Value, true);
            }
        }
    }

    public static void UpdateSTUserManager() {
        if (!SteamManager.Initialized) return;

        // RemoveAt(i--) keeps the index on the element that moved down. For [A, B] where A loads,
        // A is removed, i becomes -1 and then 0, and B is checked next.
        for (int i = 0; i < stUsersToCheckUpdate.Count; i++) {
            if (!UpdateSTUser(stUsersToCheckUpdate[i])) {
                stUsersToCheckUpdate.RemoveAt(i--);
            }
        }
    }

    /// <summary>
    /// Returns true while the avatar still needs a retry. A user whose sprite is already loaded
    /// (not null and not the default) returns false at once.
    /// </summary>
    private static bool UpdateSTUser(STUser stUser) {
        stUser.IsToUpdate = false;
        if (stUser.SpriteAvatarMedium == null || stUser.SpriteAvatarMedium == MainManager.Constants.SPRITE_AVATAR_DEFAULT) {
            Texture2D mediumAvatar = GetMediumAvatar(stUser.CSteamID);
            if (mediumAvatar == null) {
                stUser.IsToUpdate = true;
            } else {
                // The sprite covers the whole texture, with a centred pivot and 100 pixels per
                // unit.
                Sprite curAvatarSprite = mediumAvatar == null ? MainManager.Constants.SPRITE_AVATAR_DEFAULT : Sprite.Create(mediumAvatar, new Rect(0.0f, 0.0f, mediumAvatar.width, mediumAvatar.height), new Vector2(0.5f, 0.5f), 100.0f);

                stUser.SpriteAvatarMedium = curAvatarSprite;
                ReInitSTUser(stUser, false);
                MainManager.NetworkMainManager.NetworkClientManager.TryUpdateNTClientAvatarServer(stUser.SteamID, stUser.SpriteAvatarMedium);
            }
        }
        return stUser.IsToUpdate;
    }

    private static void ReInitSTUser(STUser stUser, bool changeOrder) {
        MainManager.UIManager.UIMainPanelScript.UINetworkPanelScript.UINetworkSteamPanelScript.UINetworkSteamInvitePanelScript.UpdateSTUser(stUser, changeOrder);
    }

    #region AVATAR
    /// <summary>
    /// Returns null when the image size is unavailable or zero, or when the RGBA copy fails. The
    /// buffer holds 4 bytes per pixel, so a 64x64 image needs 16384 bytes. The unflipped texture is
    /// destroyed once the flipped copy exists.
    /// </summary>
    private static Texture2D GetMediumAvatar(CSteamID user) {
        int imageID = SteamFriends.GetMediumFriendAvatar(user);

        // Get image size
        bool success = SteamUtils.GetImageSize(imageID, out uint width, out uint height);
        if (success && width > 0 && height > 0) {
            // Declare an RGBA8888 byte array
            byte[] image = new byte[width * height * 4];
            Texture2D returnTexture = new Texture2D((int)width, (int)height, TextureFormat.RGBA32, false, true);

            // Read the destination image buffer into the texture
            success = SteamUtils.GetImageRGBA(imageID, image, (int)(width * height * 4));
            if (success) {
                returnTexture.LoadRawTextureData(image);
                returnTexture.Apply();
            } else {
                UnityEngine.Object.Destroy(returnTexture);
                return null;
            }
            Texture2D flippedTexture = FlipTexture(returnTexture);
            UnityEngine.Object.Destroy(returnTexture);
            return flippedTexture;
        }
        return null;
    }

    /// <summary>
    /// Mirrors the image vertically pixel by pixel: with height 64, row 0 goes to row 63 and row 63
    /// to row 0.
    /// </summary>
    private static Texture2D FlipTexture(Texture2D original) {
        Texture2D flipped = new Texture2D(original.width, original.height);
        int xN = original.width;
        int yN = original.height;
        for (int i = 0; i < xN; i++) {
            for (int j = 0; j < yN; j++) {
                flipped.SetPixel(i, yN - j - 1, original.GetPixel(i, j));
            }
        }
        flipped.Apply();
        return flipped;
    }
    #endregion
}
