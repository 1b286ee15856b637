using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// One player of a network session as one side knows it: its id (the connection id on the
/// server, also its owner id), Steam id, name and avatar, the connection messages to it go over,
/// how far it is in registering, in the ready checks of the menu and in creating or loading the
/// world, the start data it chose, and the sequence numbers of the messages sent to it.
/// </summary>
public class NTClient
{
    public enum STATUS
    {
        NULL,
        REGISTER,
        CONNECTED,
    }

    /// <summary>
    /// What the player is ready for in the menu; the host starts once everybody is ready for the
    /// same thing.
    /// </summary>
    public enum STATUS_READY
    {
        NULL,
        READY_NETWORK,
        READY_CREATE,
        READY_LOAD,
        READY_IN_GAME,
    }

    /// <summary>
    /// The start data a player chose for a new world: start position on the terrain map,
    /// research fields, colonists and items.
    /// </summary>
    public class NTClientData
    {
        public Vector2 TerrainMapStartPosition;
        public List<int> ScienceFields = new List<int>();
        public List<NTS_NpcInitInfo> NTS_NpcInitInfos = new List<NTS_NpcInitInfo>();
        public List<NTS_ItemUnitResource> NTS_ItemUnits = new List<NTS_ItemUnitResource>();
    }

    public int ID;
    public ulong SteamID;
    public string Name = "unknown";
    public bool IsHost;
    public string Version;
    public STATUS Status;
    public Sprite Avatar;

    /// <summary>
    /// The connection messages to this player go over (on a client: the one to the host).
    /// </summary>
    public NetworkConnection NetworkConnection;

    public STATUS_READY StatusReady;

    /// <summary>
    /// Set while a ready change of this player was sent and the host has not confirmed it yet.
    /// </summary>
    public bool StatusReadyChangeWaiting;

    public NetworkMainLoadManager.CLIENT_CREATE_STATE ClientWorldCreateState;
    public NetworkMainLoadManager.CLIENT_LOAD_STATE ClientWorldLoadState;

    /// <summary>
    /// Start data as the server collected it from this player.
    /// </summary>
    public NTClientData NTClientDataServer = new NTClientData();

    /// <summary>
    /// Start data as this client was told it by the server.
    /// </summary>
    public NTClientData NTClientDataClient = new NTClientData();

    /// <summary>
    /// Order of the start infos this player sends the server.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedControllerStartInfos = new NTSequenzedControllerNormal();

    /// <summary>
    /// Sending the save file to this player: next package, packages it asked for, frames to pause.
    /// </summary>
    public int LoadFileSendIndex;
    public int LoadRequiredCount;
    public int LoadWaitFrames;

    /// <summary>
    /// Numbers the messages the server sends to this player only.
    /// </summary>
    private readonly NTSequenzedControllerNormal ntSequenzedControllerSend = new NTSequenzedControllerNormal();

    public NTClient(NetworkConnection networkConnection, NTS_NTClientInfo nts)
    {
        NetworkConnection = networkConnection;
        UpdateFromNTS(nts);
    }

    /// <summary>
    /// The sequence number of the next message the server sends to this player.
    /// </summary>
    public int CreateSequenzID()
    {
        return ntSequenzedControllerSend.CreateSequenzID();
    }

    public void UpdateFromNTS(NTS_NTClientInfo nts)
    {
        ID = nts.ClientID;
        SteamID = nts.SteamID;
        Status = nts.Status;
        IsHost = nts.IsHost;
        if (!string.IsNullOrEmpty(nts.ClientName))
        {
            Name = nts.ClientName;
        }
        if (!string.IsNullOrEmpty(nts.Version))
        {
            Version = nts.Version;
        }
    }

    /// <summary>
    /// The description sent to the others; the version is the one of this build.
    /// </summary>
    public NTS_NTClientInfo ConvertToNTS()
    {
        return new NTS_NTClientInfo
        {
            SteamID = SteamID,
            ClientID = ID,
            Status = Status,
            ClientName = Name,
            IsHost = IsHost,
            Version = string.IsNullOrEmpty(Version) ? Settings.GetVersionStr() : Version,
        };
    }

    /// <summary>
    /// Turns a received avatar image into the sprite shown for this player; an empty image
    /// clears it.
    /// </summary>
    public void SetAvatarFromNTS(NTS_Image nts)
    {
        if (nts.Width <= 0 || nts.Height <= 0 || nts.Pixels == null || nts.Pixels.Length < nts.Width * nts.Height)
        {
            Avatar = null;
            return;
        }
        Texture2D texture = new Texture2D(nts.Width, nts.Height);
        Color[] colors = new Color[nts.Width * nts.Height];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = nts.Pixels[i];
        }
        texture.SetPixels(colors);
        texture.Apply();
        Avatar = Sprite.Create(texture, new Rect(0, 0, nts.Width, nts.Height), new Vector2(0.5f, 0.5f));
    }
}
