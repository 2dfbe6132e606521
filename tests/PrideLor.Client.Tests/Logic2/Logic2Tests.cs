using System;
using System.Collections.Generic;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.LoveFund;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Logic.RedEnvelope;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Logic2
{
    /// <summary>
    /// Each test hands a logic server messages as the network does (LogicNet, or a loopback
    /// server through NetworkMgr) and checks its data, its events or its requests on the wire.
    /// </summary>
    public class Logic2Tests : ObserverTestBase
    {
        [Fact]
        public void BagConfigFillsItemBagData()
        {
            ItemBagLogic.CreateLogic(m_Observer).RegistNetMessage();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutInt(4);
            body.PutInt(300);
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes("bag help"))
            {
                body.PutByte(b);
            }
            body.PutByte(0);
            body.PutInt(2);
            body.PutInt(50);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SyncBagConfig, body);

            Assert.Equal(300, ItemBagData.m_StorageCapacity);
            Assert.Equal("bag help", ItemBagData.mBagDescribe);
            Assert.Equal(2, ItemBagData.mAddStorageCapacityCurrencyType);
            Assert.Equal(50, ItemBagData.mAddStorageCapacityCurrencyValue);
        }

        [Fact]
        public void SelectedClothGroupBecomesCurrentAndIsAnnounced()
        {
            ClothGroupLogic.CreateLogic(m_Observer).RegistNetMessage();
            int raised = 0;
            Callback onSelect = () => raised++;
            Messenger.AddListener("ClothGroup_SelectGroup", onSelect);
            try
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutByte(3);
                body.PutString("");
                body.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_SelectClothGroupRes, body);
            }
            finally
            {
                Messenger.RemoveListener("ClothGroup_SelectGroup", onSelect);
            }

            Assert.Equal(3, ClothGroupData.m_nCurrentGroupID);
            Assert.Equal(1, raised);
        }

        [Fact]
        public void NewRedEnvelopeIsAnnouncedWithItsSender()
        {
            RedEnvelopeLogic.CreateLogic(m_Observer).RegistNetMessage();
            string sender = null;
            Callback<string> onNotice = name => sender = name;
            Messenger<string>.AddListener("OnNewRedEnvelopeNotice", onNotice);
            try
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutString("Lily");
                LogicNet.Deliver(GameMsgType.MSG_S2C_NewRedEnvelopeNotice, body);
            }
            finally
            {
                Messenger<string>.RemoveListener("OnNewRedEnvelopeNotice", onNotice);
            }

            Assert.Equal("Lily", sender);
        }

        [Fact]
        public void FilledPieceOpensAndACompletionTimeFinishesThePuzzle()
        {
            PuzzleLogic.CreateLogic(m_Observer).RegistNetMessage();
            PuzzleInfo puzzle = new PuzzleInfo();
            puzzle.m_PuzzleID = 5;
            puzzle.m_PieceState = new List<byte> { (byte)'0', (byte)'0' };
            PuzzleData.m_PuzzleList = new List<PuzzleInfo> { puzzle };

            FillPiece(5, 1, 0);
            Assert.Equal(new List<byte> { (byte)'0', (byte)'1' }, puzzle.m_PieceState);
            Assert.Equal(0, puzzle.m_CompleteTime);

            FillPiece(5, 0, 1234);
            Assert.Equal((byte)'1', puzzle.m_PieceState[0]);
            Assert.Equal(1234, puzzle.m_CompleteTime);
        }

        [Fact]
        public void HandbookTableIsCompleteOnlyWithItsLastPart()
        {
            HandbookLogic.CreateLogic(m_Observer).RegistNetMessage();
            HandbookData.DestroyData();

            SendHandbookPart(1001, 7, false);
            Assert.False(HandbookData.HasGetHandbookInfo);
            SendHandbookPart(1002, 9, true);

            Assert.True(HandbookData.HasGetHandbookInfo);
            Assert.Equal(7, HandbookData.GetCollectmount(1001));
            Assert.Equal(9, HandbookData.GetCollectmount(1002));
        }

        [Fact]
        public void ChangedAnnouncementsAreAskedForWithTheHeldVersion()
        {
            AnnouncementLogic.CreateLogic(m_Observer).RegistNetMessage();
            AnnouncementData.AnnounceVersion = 7;
            using (Loopback server = new Loopback(m_Observer))
            {
                server.Send(GameMsgType.MSG_S2C_AnnoucementUpdated, new NetWriteBuffer());
                Assert.Equal(7, server.Next(GameMsgType.MSG_C2S_GetAnnouncement).GetInt());

                NetWriteBuffer body = new NetWriteBuffer();
                body.PutInt(8);
                body.PutUShort(1);
                body.PutInt(101);
                body.PutByte(0);
                body.PutString("title");
                body.PutString("content");
                body.PutString("date");
                body.PutBool(false);
                body.PutByte(0);
                body.PutUShort(0);
                body.PutByte(0);
                server.Send(GameMsgType.MSG_S2C_UpdateAnnouncement, body);
            }

            Assert.Equal(8, AnnouncementData.AnnounceVersion);
            Assert.Equal(1, AnnouncementData.NotReadCount);
        }

        [Fact]
        public void LoveFundKeepsTheInvestorCountOnlyWithoutErrorAndAsksForRewards()
        {
            LoveFundLogic.CreateLogic(m_Observer).RegistNetMessage();
            using (Loopback server = new Loopback(m_Observer))
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutByte(0);
                body.PutUInt(12);
                server.Send(GameMsgType.MSG_S2C_InvestorsCountResult, body);
                body = new NetWriteBuffer();
                body.PutByte(1);
                body.PutUInt(99);
                server.Send(GameMsgType.MSG_S2C_InvestorsCountResult, body);
                Assert.Equal(12u, LoveFundData.AllCount);

                LoveFundLogic.RequestReceiveReward(3);
                Assert.Equal(3u, server.Next(GameMsgType.MSG_C2S_GetInvestmentReward).GetUInt());
            }
        }

        private void FillPiece(int puzzleID, int pieceIndex, int completeTime)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutInt(puzzleID);
            body.PutInt(pieceIndex);
            body.PutInt(completeTime);
            LogicNet.Deliver(GameMsgType.MSG_S2C_FillPuzzleSuc, body);
        }

        private void SendHandbookPart(uint itemType, uint collected, bool isEnd)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(itemType);
            body.PutUInt(0);
            body.PutUInt(0);
            body.PutUInt(collected);
            body.PutBool(isEnd);
            LogicNet.Deliver(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo, body);
        }
    }
}
