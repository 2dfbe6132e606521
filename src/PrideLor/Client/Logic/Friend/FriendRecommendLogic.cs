/*
 * Registers one handler that passes the server's recommended-friends reply, whole, to
 * FriendRecommendData; the logic keeps no state of its own.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// 推荐好友: the recommended players, with the refresh cooldown and chances, into FriendRecommendData.
    /// </summary>
    public class FriendRecommendLogic : BaseLogic
    {
        public FriendRecommendLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static FriendRecommendLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new FriendRecommendLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecommendFriendsResult, OnGetRecommendFriends);
        }

        private void OnGetRecommendFriends(GameMsgBase msg)
        {
            // A message of another type casts to null and is dropped, so the stored
            // recommendations stay as they were.
            GameMsg_S2C_GetRecommendFriendsResult res = msg as GameMsg_S2C_GetRecommendFriendsResult;
            if (res != null)
            {
                // The whole reply object is handed over; which of its fields are kept is decided
                // in FriendRecommendData.
                FriendRecommendData.SetRecommendFriends(res);
            }
        }
    }
}
