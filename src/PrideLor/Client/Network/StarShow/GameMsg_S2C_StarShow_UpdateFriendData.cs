/*
 * Decodes one friend's updated data by handing the entire payload to a new StarShowFriendInfo, the
 * same record type used when all friends are synced.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 返回好友信息 MSG_S2C_StarShow_UpdateFriendData
    /// 发送方式：好友形象升级奖励，任务奖励
    /// </summary>
    public class GameMsg_S2C_StarShow_UpdateFriendData : GameMsgBase
    {
        public StarShowFriendInfo m_FriendInfo;

        public GameMsg_S2C_StarShow_UpdateFriendData()
            : base(GameMsgType.MSG_S2C_StarShow_UpdateFriendData)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Built fresh on every decode, so m_FriendInfo is null only before doDecode has run.
            m_FriendInfo = new StarShowFriendInfo();
            m_FriendInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_UpdateFriendData();
        }
    }
}
