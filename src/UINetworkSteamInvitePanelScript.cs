using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// List of the player's Steam friends to invite into the lobby. STUserManager adds, updates and
/// removes the users; each user gets one slot made from the slot prefab, showing avatar, name and
/// whether the friend is already in the lobby. Users with changed order are moved so that friends
/// in the lobby come first, then the others by name.
/// </summary>
public class UINetworkSteamInvitePanelScript : MonoBehaviour
{
    [SerializeField] private GameObject prefabSlot = null;
    [SerializeField] private Transform parentSlots = null;

    public readonly Dictionary<ulong, GameObject> Slots = new Dictionary<ulong, GameObject>();
    private readonly Dictionary<ulong, STUser> users = new Dictionary<ulong, STUser>();

    public void AddSTUser(STUser stUser)
    {
        if (Slots.ContainsKey(stUser.SteamID))
        {
            UpdateSTUser(stUser, true);
            return;
        }
        GameObject go = Instantiate(prefabSlot, parentSlots);
        go.SetActive(true);
        Slots.Add(stUser.SteamID, go);
        users[stUser.SteamID] = stUser;
        UIButton button = GetFirstInChildren<UIButton>(go);
        if (button != null)
        {
            button.ActionOnPointerClick = delegate (UIButton uiButton) { ButtonActionInvite(stUser); };
        }
        UpdateSTUser(stUser, true);
    }

    public void RemoveSTUser(STUser stUser)
    {
        GameObject go;
        if (Slots.TryGetValue(stUser.SteamID, out go))
        {
            Destroy(go);
            Slots.Remove(stUser.SteamID);
        }
        users.Remove(stUser.SteamID);
    }

    /// <summary>
    /// Refreshes the user's slot; with changeOrder the slots are sorted again.
    /// </summary>
    public void UpdateSTUser(STUser stUser, bool changeOrder)
    {
        GameObject go;
        if (!Slots.TryGetValue(stUser.SteamID, out go))
        {
            return;
        }
        users[stUser.SteamID] = stUser;
        TextMeshProUGUI text = GetFirstInChildren<TextMeshProUGUI>(go);
        if (text != null)
        {
            text.text = stUser.Name + (stUser.IsInLobby ? " (" + LanguageManager.GetEntry("ui_network_steam_inlobby") + ")" : string.Empty);
        }
        Image image = GetFirstInChildren<Image>(go);
        if (image != null && stUser.SpriteAvatarMedium != null)
        {
            image.sprite = stUser.SpriteAvatarMedium;
        }
        if (changeOrder)
        {
            SortSlots();
        }
    }

    private void SortSlots()
    {
        List<STUser> sorted = new List<STUser>(users.Values);
        sorted.Sort(delegate (STUser x, STUser y)
        {
            if (x.IsInLobby != y.IsInLobby)
            {
                return x.IsInLobby ? -1 : 1;
            }
            return string.Compare(x.Name, y.Name, System.StringComparison.OrdinalIgnoreCase);
        });
        for (int i = 0; i < sorted.Count; i++)
        {
            GameObject go;
            if (Slots.TryGetValue(sorted[i].SteamID, out go))
            {
                // Taken out and put back, each slot goes to the end: in sorted order.
                go.transform.SetParent(null, false);
                go.transform.SetParent(parentSlots, false);
            }
        }
    }

    private static T GetFirstInChildren<T>(GameObject go)
    {
        T[] components = go.GetComponentsInChildren<T>(true);
        return components.Length > 0 ? components[0] : go.GetComponent<T>(); // a blank prefab's copy gets it
    }

    private void ButtonActionInvite(STUser stUser)
    {
        if (stUser.IsInLobby)
        {
            return;
        }
        STNetworkManager.InviteToLobby(stUser);
        AudioKeys.Play("aui_ui_click00");
    }
}
