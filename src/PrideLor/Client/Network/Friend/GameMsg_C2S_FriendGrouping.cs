/*
 * Friend grouping. The request sends the ushort m_nCallTo and a counted list of uint friend ids.
 * The reply decodes an error byte, a counted list of length-prefixed string ids, an echoed
 * m_nCallTo, and a counted list of uint friend ids.
 */
using System;
using System.Collections.Generic;

using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Friend
{
    public class GameMsg_C2S_FriendGrouping : GameMsgBase
    {
        public ushort m_nCallTo;			//新建，还是骗进
        public List<uint> m_nFriendIDList;
        public GameMsg_C2S_FriendGrouping() :
            base(GameMsgType.MSG_C2S_FriendGrouping)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nCallTo);
            // A null list is sent as count 0, with only m_nCallTo and the zero count written. The
            // loop runs on the ushort count, so a list of 65536 ids wraps to 0 and writes none of
            // them.
            ushort FriendCount = (m_nFriendIDList == null ? (ushort)0 : (ushort)m_nFriendIDList.Count);

            DataOut.PutUShort(FriendCount);
            if (FriendCount > 0)
            {
                for (int i = 0; i < FriendCount; i++)
                {
                    DataOut.PutUInt(m_nFriendIDList[i]);
                }
            }
            return true;
        }
    }

    public class GameMsg_S2C_FriendGrouping : GameMsgBase
    {
        public FriendGroupError m_nError;
        public List<string> m_nErrorIDList;
        public ushort m_nCallTo;
        public List<uint> m_nFriendIDList;
        public GameMsg_S2C_FriendGrouping() :
            base(GameMsgType.MSG_S2C_FriendGrouping)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = (FriendGroupError)DataIn.GetByte();
            ushort errorIDCount = DataIn.GetUShort();
            // The first list holds strings read with GetPerfixString, not uints, so its entries
            // are string ids.
            m_nErrorIDList = new List<string>();
            for (int i = 0; i < errorIDCount; i++)
            {
                string id = DataIn.GetPerfixString();
                m_nErrorIDList.Add(id);
            }
            m_nCallTo = DataIn.GetUShort();
            m_nFriendIDList = new List<uint>();
            // errorIDCount is reused here, but it takes a fresh count from the buffer for the uint
            // friend-id list.
            errorIDCount = DataIn.GetUShort();
            for (int i = 0; i < errorIDCount; i++)
            {
                uint id = DataIn.GetUInt();
                m_nFriendIDList.Add(id);
            }
            return true;
        }
    }
}
