/*
 * Decodes friend data pushed by the server: a 16-bit count followed by that many
 * StarShowFriendInfo records. Each record is decoded by StarShowFriendInfo.doDecode and appended
 * in order.
 */
using System.Collections.Generic;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 返回好友信息 MSG_S2C_StarShow_SyncAllFriendsData
    /// 发送方式：登录时，同步服务端缓存的好友数据到客户端
    /// </summary>
    public class GameMsg_S2C_StarShow_SyncAllFriendsData : GameMsgBase
    {
        public List<StarShowFriendInfo> m_InfoList;

        public GameMsg_S2C_StarShow_SyncAllFriendsData()
            : base(GameMsgType.MSG_S2C_StarShow_SyncAllFriendsData)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new list replaces any earlier one on each decode; with count 0 it stays empty, not
            // null.
            m_InfoList = new List<StarShowFriendInfo>();
            StarShowFriendInfo info = null;
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                info = new StarShowFriendInfo();
                info.doDecode(DataIn);
                m_InfoList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SyncAllFriendsData();
        }
    }
}
