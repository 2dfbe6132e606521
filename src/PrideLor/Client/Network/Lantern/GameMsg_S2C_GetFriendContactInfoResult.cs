/*
 * Decodes the friends' energy-gift records: a ushort count comes first, then that many
 * LanternVitFriendInfo entries, and each entry decodes itself from the same buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The friends' energy-gift records, behind a ushort count.
    /// </summary>
    public class GameMsg_S2C_GetFriendContactInfoResult : GameMsgBase
    {
        public List<LanternVitFriendInfo> m_FriendList = new List<LanternVitFriendInfo>();

        public GameMsg_S2C_GetFriendContactInfoResult()
            : base(GameMsgType.MSG_S2C_GetFriendContactInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // When the count is 0, the loop is skipped and m_FriendList stays empty.
            ushort nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                // A new object is created for each entry, so no two list items share state.
                LanternVitFriendInfo info = new LanternVitFriendInfo();
                info.doDecode(DataIn);
                m_FriendList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFriendContactInfoResult();
        }
    }
}
