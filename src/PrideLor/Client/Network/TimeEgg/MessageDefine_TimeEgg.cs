/*
 * Time egg data from the server: one message lists a player's eggs along with a title and body
 * text, another returns the rewards, and a request with an empty body asks for those rewards. Each
 * egg record decodes itself from the shared buffer, and the list messages read a ushort count and
 * then that many records, so every reader must consume exactly its share for the next one to start
 * in the right place. The lists are created with their owners and only appended to, so decoding
 * the same instance twice would double them.
 */
using System.Collections.Generic;


namespace PrideLor.Client.Network.TimeEgg
{
    public class TimeEggInfo
    {
        
        public int   m_bEggID;
        public int  m_AmusementSceneID;     
        public float     m_EndTime;
        public uint      m_CoupleRoleID;
        public string    m_CoupleRoleName = string.Empty;
        /// <summary>
        /// doDecode leaves this callback untouched; it stays null until other code assigns it.
        /// </summary>
        public TimeEggCallBK   OnFinish;
        public TimeEggInfo()
        {
        }
        public void doDecode(NetReadBuffer DataIn)
        {
            m_bEggID = DataIn.GetInt();
            m_AmusementSceneID = DataIn.GetInt();
            // The int read is widened to float; above 16,777,216 a float cannot hold every
            // integer, so 16,777,217 would be stored as 16,777,216.
            m_EndTime = DataIn.GetInt();
            m_CoupleRoleID = DataIn.GetUInt();
            m_CoupleRoleName = DataIn.GetPerfixString();
        }
    }

    public class GameMsg_C2S_QueryTimeEggReward : GameMsgBase
    {
        public GameMsg_C2S_QueryTimeEggReward() : base(GameMsgType.MSG_C2S_QueryTimeEggReward) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_QueryTimeEggReward : GameMsgBase
    {
        public int m_nMoney = 0;
        public int m_nExtraMoney = 0;
        public List<RewardItemElem> mListReward = new List<RewardItemElem>();
        public List<RewardItemElem> mExtraListReward = new List<RewardItemElem>();
        public GameMsg_S2C_QueryTimeEggReward() : base(GameMsgType.MSG_S2C_QueryTimeEggReward) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Each list has its own ushort count in front of it, so it holds at most 65,535
            // entries; a count of 0 leaves the list empty and moves straight on.
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                RewardItemElem rewardInfo = new RewardItemElem();
                rewardInfo.doDecode(DataIn);
                mListReward.Add(rewardInfo);
            }

            nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem rewardInfo = new RewardItemElem();
                rewardInfo.doDecode(DataIn);
                mExtraListReward.Add(rewardInfo);
            }

            // Both money values come after the two lists on the wire, even though their fields are
            // declared first.
            m_nMoney = DataIn.GetInt();
            m_nExtraMoney = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QueryTimeEggReward();
        }
    }

    public class GameMsg_S2C_SyncRoleTimeEggInfo : GameMsgBase
    {
        public ushort   m_nCount;
        public List<TimeEggInfo> m_TimeEggList = new List<TimeEggInfo>();
        public string   m_strEggTitle = string.Empty;
        public string   m_strEggContent = string.Empty;
        public GameMsg_S2C_SyncRoleTimeEggInfo() : base(GameMsgType.MSG_S2C_SyncRoleTimeEggInfo) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
           // Kept as a field; after a single decode it equals the length of m_TimeEggList.
           m_nCount  = DataIn.GetUShort();
           for (int i = 0; i < m_nCount; i++)
           {
               TimeEggInfo timeEggInfo = new TimeEggInfo();
               timeEggInfo.doDecode(DataIn);
               m_TimeEggList.Add(timeEggInfo);
           }
            // Title and content follow the last egg record, so they are read correctly only if
            // every record consumed exactly its own bytes.
            m_strEggTitle = DataIn.GetPerfixString();
            m_strEggContent = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncRoleTimeEggInfo();
        }
    }

}
