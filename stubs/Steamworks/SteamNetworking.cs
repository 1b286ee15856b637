// Stand-in for the Steamworks.NET library (Steamworks): SteamNetworking, P2P packets between the users signed in on
// this machine, kept in per-user queues in this process. As with Steam, the first packet from a new user waits
// until the receiver accepts the session (P2PSessionRequest_t), and sending to a user who is not there ends in
// P2PSessionConnectFail_t.
using System;

namespace Steamworks
{
    public static class SteamNetworking
    {
        private const uint MaxPacketSize = 1024 * 1024;

        public static bool SendP2PPacket(CSteamID steamIDRemote, byte[] pubData, uint cubData, EP2PSend eP2PSendType, int nChannel = 0)
        {
            SteamLocalUser me = SteamStandIn.Me;
            if (steamIDRemote == CSteamID.Nil || steamIDRemote.m_SteamID == me.ID) return false;
            if (cubData > MaxPacketSize || cubData > (pubData == null ? 0 : pubData.Length)) return false;

            SteamLocalUser remote = SteamStandIn.FindUser(steamIDRemote);
            if (remote == null || !remote.Initialized)
            {
                SteamStandIn.Post(me, new P2PSessionConnectFail_t
                {
                    m_steamIDRemote = steamIDRemote,
                    m_eP2PSessionError = (byte)EP2PSessionError.k_EP2PSessionErrorDestinationNotLoggedIn
                });
                return true;
            }
            me.Sessions.Add(remote.ID);

            byte[] data = new byte[cubData];
            if (cubData > 0) Array.Copy(pubData, data, cubData);
            SteamP2PPacket packet = new SteamP2PPacket { From = me.ID, Data = data, Channel = nChannel };
            if (remote.Sessions.Contains(me.ID))
            {
                remote.Inbox.Add(packet);
            }
            else
            {
                if (!remote.Waiting.ContainsKey(me.ID))
                {
                    remote.Waiting.Add(me.ID, new System.Collections.Generic.List<SteamP2PPacket>());
                    SteamStandIn.Post(remote, new P2PSessionRequest_t { m_steamIDRemote = new CSteamID(me.ID) });
                }
                remote.Waiting[me.ID].Add(packet);
            }
            return true;
        }

        public static bool IsP2PPacketAvailable(out uint pcubMsgSize, int nChannel = 0)
        {
            int index = FindPacket(nChannel);
            pcubMsgSize = index < 0 ? 0 : (uint)SteamStandIn.Me.Inbox[index].Data.Length;
            return index >= 0;
        }

        /// <summary>Takes the oldest packet of the channel; a buffer smaller than the packet gets its first bytes.</summary>
        public static bool ReadP2PPacket(byte[] pubDest, uint cubDest, out uint pcubMsgSize, out CSteamID psteamIDRemote, int nChannel = 0)
        {
            int index = FindPacket(nChannel);
            if (index < 0)
            {
                pcubMsgSize = 0;
                psteamIDRemote = CSteamID.Nil;
                return false;
            }
            SteamP2PPacket packet = SteamStandIn.Me.Inbox[index];
            SteamStandIn.Me.Inbox.RemoveAt(index);
            int size = Math.Min(packet.Data.Length, Math.Min((int)cubDest, pubDest == null ? 0 : pubDest.Length));
            if (size > 0) Array.Copy(packet.Data, pubDest, size);
            pcubMsgSize = (uint)size;
            psteamIDRemote = new CSteamID(packet.From);
            return true;
        }

        /// <summary>Opens the session with the user; packets that waited for it become readable.</summary>
        public static bool AcceptP2PSessionWithUser(CSteamID steamIDRemote)
        {
            SteamLocalUser me = SteamStandIn.Me;
            me.Sessions.Add(steamIDRemote.m_SteamID);
            if (me.Waiting.TryGetValue(steamIDRemote.m_SteamID, out var waiting))
            {
                me.Inbox.AddRange(waiting);
                me.Waiting.Remove(steamIDRemote.m_SteamID);
            }
            return true;
        }

        /// <summary>Closes the session and drops the user's unread packets.</summary>
        public static bool CloseP2PSessionWithUser(CSteamID steamIDRemote)
        {
            SteamLocalUser me = SteamStandIn.Me;
            ulong id = steamIDRemote.m_SteamID;
            bool had = me.Sessions.Remove(id) | me.Waiting.Remove(id);
            me.Inbox.RemoveAll(packet => packet.From == id);
            return had;
        }

        /// <summary>True while a session with the user is open or asked for; active once both sides have it open.</summary>
        public static bool GetP2PSessionState(CSteamID steamIDRemote, out P2PSessionState_t pConnectionState)
        {
            SteamLocalUser me = SteamStandIn.Me;
            SteamLocalUser remote = SteamStandIn.FindUser(steamIDRemote);
            bool open = me.Sessions.Contains(steamIDRemote.m_SteamID);
            bool active = open && remote != null && remote.Sessions.Contains(me.ID);
            int queued = 0;
            if (remote != null && remote.Waiting.TryGetValue(me.ID, out var waiting)) queued = waiting.Count;
            pConnectionState = new P2PSessionState_t
            {
                m_bConnectionActive = (byte)(active ? 1 : 0),
                m_bConnecting = (byte)(open && !active ? 1 : 0),
                m_nPacketsQueuedForSend = queued
            };
            return open || me.Waiting.ContainsKey(steamIDRemote.m_SteamID);
        }

        private static int FindPacket(int channel)
        {
            return SteamStandIn.Me.Inbox.FindIndex(packet => packet.Channel == channel);
        }
    }
}
