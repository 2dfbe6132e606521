/*
 * Decodes a lantern story: three bytes for type, zone and stage, then a ushort-counted list of NPC
 * bytes, then a ushort-counted list of LanternStroyInfo lines.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// A lantern story: its type (4: a stage's own story), zone and stage, and its lines with the
    /// NPC of each.
    /// </summary>
    public class GameMsg_S2C_RequestLanternStoryRes : GameMsgBase
    {
        public byte m_StoryType;
        public byte m_ZoneID;
        public byte m_StageID;
        public List<byte> m_NpcList = new List<byte>();
        public List<LanternStroyInfo> m_LineList = new List<LanternStroyInfo>();

        public GameMsg_S2C_RequestLanternStoryRes()
            : base(GameMsgType.MSG_S2C_RequestLanternStoryRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StoryType = DataIn.GetByte();
            m_ZoneID = DataIn.GetByte();
            m_StageID = DataIn.GetByte();
            // Both lists are cleared before they are filled, so reusing an instance replaces its
            // contents instead of appending to them.
            m_NpcList.Clear();
            // Each NPC entry is a single byte; the line count is read only after all of these
            // bytes.
            for (ushort i = 0, count = DataIn.GetUShort(); i < count; i++)
            {
                m_NpcList.Add(DataIn.GetByte());
            }
            m_LineList.Clear();
            for (ushort i = 0, count = DataIn.GetUShort(); i < count; i++)
            {
                // Each LanternStroyInfo reads its own fields from DataIn, so it decides where the
                // next line begins.
                LanternStroyInfo item = new LanternStroyInfo();
                item.DoDecode(DataIn);
                m_LineList.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestLanternStoryRes();
        }
    }
}
