using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Windows1
{
    public class FriendRecommendTests
    {
        [Fact]
        public void ShowingAsksForPlayersAndARefreshIsRefusedWhileItsCooldownRuns()
        {
            using (WindowServer server = new WindowServer())
            {
                FriendUI_RecommendCtrl wnd = TestWindows.Show<FriendUI_RecommendCtrl>(UIFlag.ui_friendrecommend, null);
                Engine.Tick(0.01f);
                Assert.Equal(0, server.Next(GameMsgType.MSG_C2S_GetRecommendFriends).GetByte());

                NetWriteBuffer body = new NetWriteBuffer();
                body.PutByte((byte)RecommendFriendsError.RecommendFriendsError_InCD);
                body.PutFloat(30f);
                body.PutUShort(2);
                body.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetRecommendFriendsResult, body);
                Assert.Equal("FriendRecommend_Error1", server.Tip());

                FriendRecommendData.m_fRefreshCDTime = 30f;
                wnd.gameObject.SendMessage("OnClickRefreshBtn");
                Assert.Equal("FriendRecommend_InCD", server.Tip());
                Assert.True(server.Idle());
                FriendRecommendData.ClearFriendRecommendData();
                wnd.gameObject.SendMessage("OnClickRefreshBtn");
                Assert.Equal(1, server.Next(GameMsgType.MSG_C2S_GetRecommendFriends).GetByte());
            }
        }
    }
}
