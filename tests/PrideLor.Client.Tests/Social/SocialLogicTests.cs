using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Intimacy;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Logic;
using Xunit;

namespace PrideLor.Client.Tests.Social
{
    public class SocialLogicTests
    {
        private static NetMsgObserver FriendObserver()
        {
            NetMsgObserver observer = new NetMsgObserver();
            FriendLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            return observer;
        }

        [Fact]
        public void FriendCircleConfigNamesTheCallsAndTheirRelation()
        {
            NetMsgObserver observer = FriendObserver();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUShort(4);
            body.PutString("Family");
            body.PutUShort(1);
            body.PutUShort(7);
            body.PutUShort(1);
            body.PutUShort(7);
            body.PutString("Sister");
            body.PutByte((byte)Sex_Type.Female);
            LogicNet.Deliver(GameMsgType.MSG_S2C_FriendCircleConfigInfo, body);
            observer.Disable();
            Assert.Equal("Sister", FriendCircleData.GetCallName(7));
            Assert.Equal(4, FriendCircleData.GetRelationByCall(7));
            Assert.Equal(Sex_Type.Female, FriendCircleData.GetSexByCall(7));
            Assert.Equal(0, FriendCircleData.GetRelationByCall(8));
            FriendCircleData.CleatData();
        }

        [Fact]
        public void StarFriendDegreesCountFromOneAndInvitationsRunOut()
        {
            NetMsgObserver observer = FriendObserver();
            NetWriteBuffer body = new NetWriteBuffer();
            foreach (uint num in new uint[] { 0, 3, 0, 0 })
            {
                body.PutUInt(num);
            }
            body.PutUShort(0);
            body.PutUShort(2);
            for (ushort star = 1; star <= 2; star++)
            {
                body.PutUShort(star);
                body.PutUInt(star * 10u);
                body.PutString(string.Empty);
                body.PutUShort(0);
            }
            LogicNet.Deliver(GameMsgType.MSG_S2C_StarFriendConfig, body);
            observer.Disable();
            Assert.Null(FriendStarData.GetStarDegreeCondition(0));
            Assert.Equal(20u, FriendStarData.GetStarDegreeCondition(2).m_Effect);
            Assert.Null(FriendStarData.GetStarDegreeCondition(3));
            Assert.Equal(1u, FriendStarData.GetLeftLwStarNum(2));
            Assert.Equal(0u, FriendStarData.GetLeftLwStarNum(5));
        }

        [Fact]
        public void RoomIntimacyNoticeIsShownInTheRoomInformation()
        {
            NetMsgObserver observer = new NetMsgObserver();
            IntimacyLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(520);
            LogicNet.Deliver(GameMsgType.MSG_S2C_RoomIntimacyNoticy, body);
            observer.Disable();
            Assert.Equal("520", IntimacyData.GetIntimacyDes());
            IntimacyData.ClearIntimacyData();
        }
    }
}
