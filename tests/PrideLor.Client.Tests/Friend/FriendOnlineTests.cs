using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Friend
{
    public class FriendOnlineTests
    {
        // A friend starts offline; the server's online info puts a listed friend on its line and
        // adds no one who is not a friend.
        [Fact]
        public void TheOnlineInfoPutsAListedFriendOnItsLine()
        {
            NetMsgObserver observer = new NetMsgObserver();
            FriendLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            FriendData.AddOrUpdateFriend(new FriendMsgInfo { m_nRoleID = 41, m_strName = "Ann" });
            FriendData.AddOrUpdateFriend(new FriendMsgInfo { m_nRoleID = 42, m_strName = "Bo" });
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(2);
            foreach (uint roleID in new uint[] { 41, 99 })
            {
                body.PutUInt(roleID);
                body.PutString("Ann");
                body.PutString(string.Empty);
                body.PutByte(2);
                body.PutUShort(10);
                body.PutInt(3);
                body.PutString("Line3");
                body.PutUInt(0);
                body.PutByte(0);
                foreach (ushort value in new ushort[] { 0, 0 })
                {
                    body.PutUShort(value);
                }
                body.PutBool(false);
                body.PutUShort(0);
                body.PutUInt(0);
                body.PutByte(0);
                body.PutBool(false);
                foreach (ushort value in new ushort[] { 0, 0, 0, 0 })
                {
                    body.PutUShort(value);
                }
            }
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetFriendOnlineInfoReuslt, body);
            observer.Disable();
            try
            {
                Assert.True(FriendData.GetFriend(41).IsOnLine);
                Assert.Equal(3, FriendData.GetFriend(41).Line);
                Assert.False(FriendData.GetFriend(42).IsOnLine);
                Assert.Null(FriendData.GetFriend(99));
            }
            finally
            {
                FriendData.ClearFriendCache();
            }
        }
    }
}
