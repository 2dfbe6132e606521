/*
 * Friend-circle messages. FriendCircleInfo decodes one counted list of circle entries.
 * FriendCircleConfigInfo decodes two counted lists in sequence: relations, then call infos. Each
 * element decodes itself from the shared buffer, so the second count sits right after the last
 * relation.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Friend
{
    public class GameMsg_S2C_FriendCircleInfo : GameMsgBase
    {
        public List<FriendCircleInfo> m_CircleInfoList;

        public GameMsg_S2C_FriendCircleInfo() :
            base(GameMsgType.MSG_S2C_FriendCircleInfo)
        {}

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new list is made on every decode, so decoding the same instance twice replaces its
            // entries instead of appending to them.
            m_CircleInfoList = new List<FriendCircleInfo>();
            ushort FriendCircleCount = DataIn.GetUShort();
            for (int i = 0; i < FriendCircleCount; i++)
            {
                FriendCircleInfo circleInfo = new FriendCircleInfo();
                circleInfo.doDecode(DataIn);
                m_CircleInfoList.Add(circleInfo);
            }
            return true;
        }
    }

    public class GameMsg_S2C_FriendCircleConfigInfo : GameMsgBase
    {
        public  List<FriendRelation>	m_FriendRelationList;
        public  List<FriendCallInfo>	m_FriendCallInfoList;

        public GameMsg_S2C_FriendCircleConfigInfo() :
            base(GameMsgType.MSG_S2C_FriendCircleConfigInfo)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {

            m_FriendRelationList = new List<FriendRelation>();
            ushort FriendRelationCount = DataIn.GetUShort();
            for (int i = 0; i < FriendRelationCount; i++)
            {
                FriendRelation friendrelation = new FriendRelation();
                friendrelation.doDecode(DataIn);
                m_FriendRelationList.Add(friendrelation);
            }

            // This count is valid only after every FriendRelation has consumed its bytes; a
            // relation that reads too much or too little makes this count wrong.
            m_FriendCallInfoList = new List<FriendCallInfo>();
            ushort FriendCallInfoCount = DataIn.GetUShort();
            for (int i = 0; i < FriendCallInfoCount; i++)
            {
                FriendCallInfo friendcallinfo = new FriendCallInfo();
                friendcallinfo.doDecode(DataIn);
                m_FriendCallInfoList.Add(friendcallinfo);
            }

            return true;
        }
    }
}
