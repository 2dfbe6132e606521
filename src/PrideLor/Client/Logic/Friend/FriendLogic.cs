using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// 好友: the black list's arrival, the friend limit and the search settings, kept in FriendData
    /// for the friend screens.
    /// </summary>
    public class FriendLogic : BaseLogic
    {
        public FriendLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static FriendLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new FriendLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlackList, OnBlackList);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ResultFriendNum, OnFriendNum);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FindPlayerSetting, OnFindPlayerSetting);
        }

        private void OnBlackList(GameMsgBase msg)
        {
            if (msg as GameMsg_S2C_BlackList != null)
            {
                FriendData.m_hasRecBlackData = true;
            }
        }

        private void OnFriendNum(GameMsgBase msg)
        {
            GameMsg_S2C_ResultFriendNum res = msg as GameMsg_S2C_ResultFriendNum;
            if (res != null)
            {
                FriendData.m_nMaxFriendCount = res.m_nMaxNum;
            }
        }

        private void OnFindPlayerSetting(GameMsgBase msg)
        {
            GameMsg_S2C_FindPlayer res = msg as GameMsg_S2C_FindPlayer;
            if (res != null)
            {
                FriendData.m_SearchFirst = res.m_SearchFirst;
                FriendData.m_DicSearchSecondLevel = res.m_DicSearchSecondLevel;
            }
        }
    }
}
