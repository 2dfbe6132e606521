using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.BusinessCard;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Login;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mail;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Logic
{
    public class LogicTests
    {
        [Fact]
        public void LoginActivationReplyStopsTheWait()
        {
            NetMsgObserver observer = new NetMsgObserver();
            LoginLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            bool stopped = false;
            Callback onStop = () => stopped = true;
            Messenger.AddListener("MSGWAIT_STOP", onStop);
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(1);
            LogicNet.Deliver(GameMsgType.MSG_ACCOUNT_CheckActivateResult, body);
            Messenger.RemoveListener("MSGWAIT_STOP", onStop);
            observer.Disable();
            Assert.True(stopped);
        }

        [Fact]
        public void SignatureChangeReachesTheMainPlayerOnlyOnSuccess()
        {
            NetMsgObserver observer = new NetMsgObserver();
            RoleLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr();
            player.RoleAttr.RoleID = 7;
            CommonLogicData.MainPlayer = player;
            NetWriteBuffer refused = new NetWriteBuffer();
            refused.PutByte(1);
            refused.PutString("refused");
            LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeSignatureRes, refused);
            Assert.Equal(string.Empty, player.RoleAttr.Signature);
            NetWriteBuffer accepted = new NetWriteBuffer();
            accepted.PutByte(0);
            accepted.PutString("hello");
            LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeSignatureRes, accepted);
            CommonLogicData.MainPlayer = null;
            observer.Disable();
            Assert.Equal("hello", player.RoleAttr.Signature);
        }

        [Fact]
        public void MailBoxReplyListsTheNewestMailFirst()
        {
            NetMsgObserver observer = new NetMsgObserver();
            MailLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(2);
            foreach (uint sendTime in new uint[] { 100, 200 })
            {
                body.PutInt64(sendTime);
                body.PutString("sender");
                body.PutString("title");
                body.PutUInt(sendTime);
                body.PutByte(0);
                body.PutByte(0);
                body.PutInt(0);
                body.PutInt(0);
                body.PutUInt(0);
                body.PutUInt(0);
            }
            body.PutByte(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GETMAILBOX, body);
            observer.Disable();
            List<MailBaseInfo> mails = MailData.GetBaseMailsSorted();
            Assert.Equal(new long[] { 200, 100 }, mails.ConvertAll(mail => mail.m_nMailID).ToArray());
        }

        [Fact]
        public void BlackListArrivalIsWhatEnteringTheWorldWaitsFor()
        {
            NetMsgObserver observer = new NetMsgObserver();
            FriendLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            FriendData.ClearFriendCache();
            NetWriteBuffer empty = new NetWriteBuffer();
            empty.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_BlackList, empty);
            observer.Disable();
            Assert.True(FriendData.m_hasRecBlackData);
        }

        [Fact]
        public void RecommendedFriendsKeepTheirRefreshCooldown()
        {
            NetMsgObserver observer = new NetMsgObserver();
            FriendRecommendLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(0);
            body.PutFloat(30f);
            body.PutUShort(2);
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetRecommendFriendsResult, body);
            observer.Disable();
            Assert.Equal(2, FriendRecommendData.m_nRefreshChance);
            FriendRecommendData.UpdateCDTime(40f);
            Assert.Equal(0f, FriendRecommendData.m_fRefreshCDTime);
        }

        [Fact]
        public void BusinessCardInfoKeepsUnlockedAndWornCards()
        {
            NetMsgObserver observer = new NetMsgObserver();
            new BusinessCardLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(11);
            body.PutUInt(0);
            body.PutUInt(11);
            body.PutUInt(0);
            body.PutUInt(31);
            LogicNet.Deliver(GameMsgType.MSG_S2C_BusinessCardRequireCardInfo, body);
            observer.Disable();
            Assert.True(BusinessCardData.IsUnlock(11));
            Assert.False(BusinessCardData.IsUnlock(31));
            Assert.Equal(31u, BusinessCardData.GetEquipId(EBusinessCardType.Decoration));
        }
    }
}
