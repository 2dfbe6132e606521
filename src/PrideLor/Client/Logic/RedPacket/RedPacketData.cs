/*
 * Static red packet state: the server settings, which RedPacketLogic replaces wholesale, and a
 * queue of packet IDs still to grab. AddID adds packets at the back and RemoveID takes them from
 * the front, so PacketId always names the oldest one. The getters return empty lists for types
 * with no entry rather than null.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.RedPacket;

namespace PrideLor.Client.Logic.RedPacket
{
    /// <summary>
    /// The red packet settings from the server, and the packets announced to the player that are
    /// still to be grabbed, oldest first.
    /// </summary>
    public class RedPacketData
    {
        public static bool s_IsOpen = false;
        public static List<string> s_DefaultCommonds = new List<string>();
        public static uint s_AggreConsump = 0;
        public static Dictionary<RedPacketType, RedPacketConfigInfo> s_ConfigDict = new Dictionary<RedPacketType, RedPacketConfigInfo>();
        public static Dictionary<RedPacketType, List<uint>> s_BlessingProgress = new Dictionary<RedPacketType, List<uint>>();
        private static List<uint> s_PacketIds = new List<uint>();

        public static bool HasRedPacket
        {
            get { return s_PacketIds.Count > 0; }
        }

        public static uint PacketId
        {
            // Returns 0 when the queue is empty; check HasRedPacket first.
            get { return s_PacketIds.Count > 0 ? s_PacketIds[0] : 0; }
        }

        public static void AddID(uint packetId)
        {
            // Duplicates are not checked, so an ID sent twice is queued twice.
            s_PacketIds.Add(packetId);
        }

        public static void RemoveID()
        {
            if (s_PacketIds.Count > 0)
            {
                // Removes the oldest entry. On an empty queue it does nothing.
                s_PacketIds.RemoveAt(0);
            }
        }

        public static List<RedPacketConfig> GetConfig(RedPacketType type)
        {
            RedPacketConfigInfo info = null;
            // The null checks matter because RedPacketLogic replaces these fields with objects
            // taken from server messages.
            if (s_ConfigDict != null && s_ConfigDict.TryGetValue(type, out info) && info != null)
            {
                return info.m_ConfigList;
            }
            // Returns a new empty list on each call, not shared state.
            return new List<RedPacketConfig>();
        }

        public static List<uint> GetBlessingProgress(RedPacketType type)
        {
            List<uint> progress = null;
            if (s_BlessingProgress != null && s_BlessingProgress.TryGetValue(type, out progress) && progress != null)
            {
                return progress;
            }
            return new List<uint>();
        }

        public static void ClearData()
        {
            s_IsOpen = false;
            s_DefaultCommonds = new List<string>();
            s_AggreConsump = 0;
            s_ConfigDict = new Dictionary<RedPacketType, RedPacketConfigInfo>();
            s_BlessingProgress = new Dictionary<RedPacketType, List<uint>>();
            // The settings get new objects, while the queue is cleared in place.
            s_PacketIds.Clear();
        }
    }
}
