/*
 * Decodes the recommended-friends reply: an error byte, the refresh cooldown as a float, the
 * remaining refresh count as a ushort, then a counted list of PlayerInfo entries.
 */
using System.Collections.Generic;

using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Friend
{
   public class GameMsg_S2C_GetRecommendFriendsResult: GameMsgBase
    {
        public List<PlayerInfo> m_ListPlayerInfos = new List<PlayerInfo>();
        public byte m_nErrorType = 0;
        public float m_nRefreshCDTime;//刷新冷却时间
        public ushort m_nRefreshChance;//剩余刷新次数

        public GameMsg_S2C_GetRecommendFriendsResult() :
            base(GameMsgType.MSG_S2C_GetRecommendFriendsResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The header fields come before the list. The player entries are appended to the list
            // made with the instance, so each new message needs a fresh instance from CreateMsg.
            m_nErrorType = DataIn.GetByte();
            m_nRefreshCDTime = DataIn.GetFloat();
            m_nRefreshChance = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                PlayerInfo tempPlayer = new PlayerInfo();
                tempPlayer.doDecode(DataIn);
                this.m_ListPlayerInfos.Add(tempPlayer);
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRecommendFriendsResult();
        }
    }
}
