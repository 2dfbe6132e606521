using System;
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Logic.RedEnvelope;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Network.RedEnvelope;
using Xunit;

namespace PrideLor.Client.Tests.Logic2
{
    /// <summary>
    /// Each test hands a logic a server message the way the network does: framed (ushort type,
    /// int body length, body), built by MsgFactory from the head, decoded, and given to the
    /// enabled observers as NetworkMgr.ProcessNetwork does.
    /// </summary>
    public class Logic2Tests : IDisposable
    {
        private NetMsgObserver m_Observer = new NetMsgObserver();

        public Logic2Tests()
        {
            m_Observer.Enable();
        }

        public void Dispose()
        {
            m_Observer.Disable();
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
                Deliver(GameMsgType.MSG_S2C_SelectClothGroupRes, GameMsg_S2C_SelectClothGroupRes.CreateMsg, body);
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
                Deliver(GameMsgType.MSG_S2C_NewRedEnvelopeNotice, GameMsg_S2C_NewRedEnvelopeNotice.CreateMsg, body);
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

        private void FillPiece(int puzzleID, int pieceIndex, int completeTime)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutInt(puzzleID);
            body.PutInt(pieceIndex);
            body.PutInt(completeTime);
            Deliver(GameMsgType.MSG_S2C_FillPuzzleSuc, GameMsg_S2C_FillPuzzleSuc.CreateMsg, body);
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
            Deliver(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo, GameMsg_S2C_RequestHandbookCostumeInfo.CreateMsg, body);
        }

        private static void Deliver(GameMsgType type, CallbackReturn<GameMsgBase> creator, NetWriteBuffer body)
        {
            MsgFactory.AddProductLine(creator, type);
            NetWriteBuffer packet = new NetWriteBuffer();
            packet.PutUShort((ushort)type);
            packet.PutInt(body.Length);
            NetReadBuffer head = new NetReadBuffer(packet.ToArray());
            GameMsgBase msg = MsgFactory.CreateMsg((GameMsgType)head.GetUShort());
            Assert.True(msg.decodeMessage(new NetReadBuffer(body.ToArray(), 0, head.GetInt())));
            typeof(NetMsgObserver).GetMethod("ProcessMsg", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { msg });
        }
    }
}
