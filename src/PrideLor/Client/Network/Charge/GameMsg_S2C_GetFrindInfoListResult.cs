/*
 * Server reply decoded as a ushort count followed by that many FriendMsgOnlineInfo entries, each
 * decoding itself from the same buffer. The list is not cleared first, so entries are appended to
 * what it holds; a fresh instance from CreateMsg starts empty.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Network.Charge
{
    /// <summary>
    /// The friends with their online state: a ushort count, then each friend.
    /// </summary>
    public class GameMsg_S2C_GetFrindInfoListResult : GameMsgBase
    {
        public List<FriendMsgOnlineInfo> m_FriendList = new List<FriendMsgOnlineInfo>();

        public GameMsg_S2C_GetFrindInfoListResult()
            : base(GameMsgType.MSG_S2C_GetFriendOnlineInfoReuslt)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                FriendMsgOnlineInfo info = new FriendMsgOnlineInfo();
                info.doDecode(DataIn);
                m_FriendList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFrindInfoListResult();
        }
    }
}
