// Stand-in for the Steamworks.NET library (Steamworks): SteamLocalUser, one signed-in user of the local Steam
// (SteamStandIn) with its callback queue, its P2P packets and sessions, and its lobby invites.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    internal class SteamLocalUser
    {
        public readonly ulong ID;
        public string Name;
        public bool Initialized;
        public readonly List<Action> Callbacks = new List<Action>();
        /// <summary>Removes this user's Callback&lt;T&gt; handlers (SteamAPI.Shutdown).</summary>
        public Action Unregister;
        public readonly List<SteamP2PPacket> Inbox = new List<SteamP2PPacket>();
        /// <summary>Users this one has a P2P session with (it sent to them or accepted them).</summary>
        public readonly HashSet<ulong> Sessions = new HashSet<ulong>();
        /// <summary>Packets from users whose session request is not accepted yet.</summary>
        public readonly Dictionary<ulong, List<SteamP2PPacket>> Waiting = new Dictionary<ulong, List<SteamP2PPacket>>();
        /// <summary>Lobby id to the id of the user who invited this one.</summary>
        public readonly Dictionary<ulong, ulong> Invites = new Dictionary<ulong, ulong>();

        public SteamLocalUser(ulong id, string name)
        {
            ID = id;
            Name = name;
        }
    }

    internal struct SteamP2PPacket
    {
        public ulong From;
        public byte[] Data;
        public int Channel;
    }
}
