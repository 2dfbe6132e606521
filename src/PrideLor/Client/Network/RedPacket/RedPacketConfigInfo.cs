/*
 * Decodes red-packet payloads from a shared NetReadBuffer: an on/off flag with a counted list of
 * RedPacketConfig rows, a password command entry, a grab result, and pop-up box parameters. Each
 * doDecode reads its fields straight from the buffer in wire order, so it must be called with the
 * buffer at that record's offset. RedPacketMsgBoxParam turns the incoming packet type into a
 * coarser scope through ConvertToScope and then reads the remaining fields.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.RedPacket
{
    public class RedPacketConfigInfo 
    {
       
        public  System.Collections.Generic.List<RedPacketConfig> m_ConfigList;
        public bool m_OnOff;
        public void doDecode(NetReadBuffer DataIn)
        {
            m_OnOff = DataIn.GetBool();
            // The count is a ushort, so the list holds at most 65535 rows; a count of zero yields
            // an empty list rather than null.
            ushort nRedPacketCount = DataIn.GetUShort();
            // The capacity is set to the count so that adding the rows never regrows the list.
            m_ConfigList = new List<RedPacketConfig>(nRedPacketCount);
            RedPacketConfig RedPacket = null;
            for (int i = 0; i < nRedPacketCount; i++)
            {
                // A new instance is made for each row so that every list entry is a separate
                // object.
                RedPacket = new RedPacketConfig();
                RedPacket.doDecode(DataIn);
                m_ConfigList.Add(RedPacket);
            }
        }

    }


    /// <summary>
    /// Password command entry read as player name, command text, then an int left count.
    /// </summary>
    public class RedPacketCommond 
    {
        public string m_PlayerName;
        public string m_MsgCommond;
        public int m_LeaveNum;
        public void doDecode(NetReadBuffer DataIn)
        {
            m_PlayerName = DataIn.GetPerfixString();
            m_MsgCommond = DataIn.GetPerfixString();
            m_LeaveNum = DataIn.GetInt();
        }
    }
    /// <summary>
    /// Grab result read as a player name followed by a uint coin amount.
    /// </summary>
    public class RedPacketGrabMsg 
    {
        public string m_PlayerName;
        public uint m_MBCoin;
        public void doDecode(NetReadBuffer DataIn)
        {
            m_PlayerName = DataIn.GetPerfixString();
            m_MBCoin = DataIn.GetUInt();
        }
    }
    /// <summary>
    /// 红包弹出盒子选项参数
    /// </summary>
    public class RedPacketMsgBoxParam
    {
        public string m_PlayerName;
        public uint m_MBCoin;
        public RedPacketScope m_RedPacketScope;
        /// <summary>
        /// doDecode does not fill this flag; GameMsg_S2C_RedPacketMsgBoxSyn sets it to false before
        /// decoding.
        /// </summary>
        private bool  m_IsReceived;
        public bool IsReceived
        {
            get
            {
                return m_IsReceived;
            }
            set
            {
                m_IsReceived = value;
            }
        }

        public void doDecode(NetReadBuffer DataIn)  
        {
            // The type is used only to derive m_RedPacketScope and is not stored, so the exact
            // type is no longer available after decoding.
            RedPacketType redpackeType = (RedPacketType)DataIn.GetInt();
            ConvertToScope(redpackeType); 
            m_PlayerName = DataIn.GetPerfixString();
            m_MBCoin = DataIn.GetUInt();
        }


         public void ConvertToScope(RedPacketType type)
         {
             // The scope is reset first so that an unmatched type leaves None instead of any
             // earlier value.
             m_RedPacketScope = RedPacketScope.None;
             // Example: HeroicLucky maps to RedPacket_Heroic, BlessingWord maps to
             // RedPacket_Blessing, and any type not listed falls to default and keeps None.
             switch (type)
             {
                 case RedPacketType.HeroicWord:
                 case RedPacketType.HeroicLucky:
                 case RedPacketType.HeroicFriend:
                     m_RedPacketScope = RedPacketScope.RedPacket_Heroic;
                     break;
                 case RedPacketType.BlessingWord:
                 case RedPacketType.BlessingLucky:
                     m_RedPacketScope = RedPacketScope.RedPacket_Blessing;
                     break;
                 default:
                     break;
             }
         }

    }
}
