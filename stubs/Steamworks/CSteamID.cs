// Stand-in for the Steamworks.NET library (Steamworks): CSteamID, the 64-bit id of a Steam user or lobby.
using System;

namespace Steamworks
{
    /// <summary>
    /// Unlike Steamworks.NET's CSteamID, this stub has only the ulong constructor, with no IsValid
    /// or account accessors.
    /// </summary>
    public struct CSteamID : IEquatable<CSteamID>
    {
        public static readonly CSteamID Nil = new CSteamID(0);

        public ulong m_SteamID;

        public CSteamID(ulong steamID)
        {
            m_SteamID = steamID;
        }

        public bool Equals(CSteamID other)
        {
            return m_SteamID == other.m_SteamID;
        }

        public override bool Equals(object obj)
        {
            return obj is CSteamID other && Equals(other);
        }

        public override int GetHashCode()
        {
            return m_SteamID.GetHashCode();
        }

        public override string ToString()
        {
            return m_SteamID.ToString();
        }

        public static bool operator ==(CSteamID a, CSteamID b)
        {
            return a.m_SteamID == b.m_SteamID;
        }

        public static bool operator !=(CSteamID a, CSteamID b)
        {
            return a.m_SteamID != b.m_SteamID;
        }
    }
}
