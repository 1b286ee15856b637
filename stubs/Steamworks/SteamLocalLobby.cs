// Stand-in for the Steamworks.NET library (Steamworks): SteamLocalLobby, a lobby of the local Steam (SteamStandIn):
// its owner and members in the order they joined.
using System.Collections.Generic;

namespace Steamworks
{
    internal class SteamLocalLobby
    {
        public readonly ulong ID;
        public readonly ELobbyType Type;
        public readonly int MaxMembers;
        public ulong Owner;
        public readonly List<ulong> Members = new List<ulong>();

        public SteamLocalLobby(ulong id, ELobbyType type, int maxMembers, ulong owner)
        {
            ID = id;
            Type = type;
            MaxMembers = maxMembers;
            Owner = owner;
            Members.Add(owner);
        }
    }
}
