using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.PhotoWall
{
    public class PhotoWallWindowTests : WindowTestBase
    {
        [Fact]
        public void TheLoginsCoupleBlockGivesTheBlessCardItsStyleAndThePlayersOwnPhotoWallItsStyleAndFrames()
        {
            NetWriteBuffer info = new NetWriteBuffer();
            info.PutUShort(0);
            info.PutUInt(1001);
            info.PutString("Tester");
            info.PutBool(true);
            info.PutByte(0);
            info.PutByte(0);
            info.PutBool(false);
            info.PutInt(0);
            info.PutString("");
            info.PutUInt(0);
            info.PutUShort(0);
            // No couple; one bless card style; the photo wall's style 3 of two frames, the first
            // unlocked, which is the current style.
            NetWriteBuffer couple = new NetWriteBuffer();
            couple.PutUInt(0);
            couple.PutUShort(1);
            couple.PutInt(1);
            couple.PutInt(0);
            couple.PutUInt(0);
            couple.PutUShort(0);
            couple.PutInt(0);
            couple.PutString("small");
            couple.PutString("big");
            couple.PutBool(true);
            couple.PutUShort(1);
            couple.PutInt(3);
            couple.PutInt(0);
            couple.PutUInt(0);
            couple.PutUShort(0);
            couple.PutInt(0);
            couple.PutInt(2);
            couple.PutUShort(0);
            couple.PutInt(3);
            couple.PutUShort(0);
            couple.PutUShort(1);
            couple.PutInt(3);
            couple.PutUShort(1);
            couple.PutInt(1);
            couple.PutInt(0);
            NetWriteBuffer body = LogicNet.EnterMessage(("playerInfo", info.ToArray()), ("MallDataMgr", new byte[4]), ("VIP", new byte[18]), ("Couple", couple.ToArray()));

            try
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_CreateRoleSuc, body);
                Engine.Tick(0.5f);
                Assert.Equal("big", BlessCardData.GetStyleInfoByID(1).m_BigTextureName);
                UIMgr.ShowUISync(UIFlag.ui_photowall, new PhotoWallWndParam(new WeddingBlessCardInfo()), UIFlag.ui_weddinghall);
                Frame();

                Assert.True(UIMgr.IsUIShowing(UIFlag.ui_photowall));
                List<IPhotoFrameInfo> frames = Part<PhotoWall_modelCtrl>(UIFlag.ui_photowall, "m_wallModelCtrl").Frames;
                Assert.Equal(new[] { EPhotoFrameState.eEmpty, EPhotoFrameState.eLock }, frames.ConvertAll(f => f.State).ToArray());
                Assert.All(frames, f => Assert.Equal(3, f.StyleID));
            }
            finally
            {
                MallGoodsData.DestroyData();
            }
        }
    }
}
