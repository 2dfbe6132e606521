using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Intimacy;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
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

        private static NetWriteBuffer FriendBody(uint roleID, string name)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(roleID);
            body.PutString(name);
            body.PutString(string.Empty);
            body.PutByte(1);
            foreach (ushort value in new ushort[] { 10, 0, 3 })
            {
                body.PutUShort(value);
            }
            body.PutBool(false);
            body.PutUShort(0);
            body.PutBool(false);
            foreach (ushort value in new ushort[] { 0, 0, 0, 0 })
            {
                body.PutUShort(value);
            }
            return body;
        }

        [Fact]
        public void FriendsComeAndGoAndABlackListedFriendLeavesTheFriends()
        {
            NetMsgObserver observer = FriendObserver();
            LogicNet.Deliver(GameMsgType.MSG_S2C_AcceptApplicationSuc, FriendBody(21, "Ann"));
            LogicNet.Deliver(GameMsgType.MSG_S2C_AcceptApplicationSuc, FriendBody(22, "Bo"));
            Assert.Equal("Ann", FriendData.GetFriendDisplayName(21, null));
            Assert.False(FriendData.IsFriendOnline(21));
            Assert.Equal(2, FriendData.m_FriendCallMap[3].Count);
            NetWriteBuffer removed = new NetWriteBuffer();
            removed.PutUInt(21);
            LogicNet.Deliver(GameMsgType.MSG_S2C_RemoveFriendSuc, removed);
            LogicNet.Deliver(GameMsgType.MSG_S2C_AddBlackListSuc, FriendBody(22, "Bo"));
            observer.Disable();
            Assert.Empty(FriendData.m_FriendList);
            Assert.True(FriendData.IsInBlackList(22));
            FriendData.ClearFriendCache();
        }

        [Fact]
        public void FriendApplicationGoesToTheMessageBoxUnlessBlackListed()
        {
            NetMsgObserver observer = FriendObserver();
            LogicNet.Deliver(GameMsgType.MSG_S2C_AddBlackListSuc, FriendBody(31, "Cy"));
            foreach (uint roleID in new uint[] { 31, 32 })
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutUInt(roleID);
                body.PutString("Applicant");
                body.PutByte(2);
                body.PutBool(false);
                body.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_FriendApplication, body);
            }
            observer.Disable();
            Assert.Equal(1, MsgBoxData.NewCountAll);
            MsgBoxData.ClearMsgBoxCache();
            FriendData.ClearFriendCache();
        }

        [Fact]
        public void InfoCenterNoticesAreCachedWithTheirLink()
        {
            NetMsgObserver observer = new NetMsgObserver();
            MsgBoxLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(41);
            body.PutUInt(0);
            body.PutByte(0);
            body.PutString("icon");
            body.PutByte(0);
            body.PutString("Title");
            body.PutString("Come dance");
            body.PutString("http://127.0.0.1/");
            LogicNet.Deliver(GameMsgType.Msg_S2C_InfoCenterGetIDRes, body);
            observer.Disable();
            Assert.Empty(MsgBoxData.CheckHasSnsData(new System.Collections.Generic.List<uint> { 41 }));
            Assert.Equal("Come dance", MsgBoxData.GetSnsInfo(41).m_strData);
            Assert.True(MsgBoxData.GetSnsInfo(41).m_hasLink);
            MsgBoxData.ClearMsgBoxCache();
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
