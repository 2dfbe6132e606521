/*
 * Drives the photo wall through the whole client by its windows. A role-creation message carrying
 * a couple block fills the bless-card styles and the player's own wall frames. The upload window
 * takes a camera photo and stores it on the local photo server, and the photo scan window
 * downloads it back. WindowTestBase supplies Frame, Part, Tap, Request and Reply. TickUntil runs
 * frames until a condition holds or ten seconds pass. Changed server settings and the main player
 * are restored in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Role;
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
            // The player-info block is written field by field in reading order; apart from 1001
            // and the name "Tester", every field is zero, false or empty.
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
            // The bless-card part comes first: a count of one, then style 1, whose strings "small"
            // and "big" are the ones the first assertion reads back as its big texture name.
            couple.PutUShort(1);
            couple.PutInt(1);
            couple.PutInt(0);
            couple.PutUInt(0);
            couple.PutUShort(0);
            couple.PutInt(0);
            couple.PutString("small");
            couple.PutString("big");
            couple.PutBool(true);
            // The photo wall part starts here with a one-entry style list for style 3; together
            // with the values after it, it gives the two frames the existing comment describes.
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
            // EnterMessage joins named blocks into the login body. The mall and VIP blocks are
            // zero-filled arrays of fixed length, so only the player and couple blocks carry
            // values.
            NetWriteBuffer body = LogicNet.EnterMessage(("playerInfo", info.ToArray()), ("MallDataMgr", new byte[4]), ("VIP", new byte[18]), ("Couple", couple.ToArray()));

            try
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_CreateRoleSuc, body);
                // One half-second tick runs the frame work that follows the delivery before the
                // bless-card data is read.
                Engine.Tick(0.5f);
                Assert.Equal("big", BlessCardData.GetStyleInfoByID(1).m_BigTextureName);
                // Shown synchronously so the window exists once the next Frame runs.
                UIMgr.ShowUISync(UIFlag.ui_photowall, new PhotoWallWndParam(new WeddingBlessCardInfo()), UIFlag.ui_weddinghall);
                Frame();

                Assert.True(UIMgr.IsUIShowing(UIFlag.ui_photowall));
                // The wall model is reached through the window's m_wallModelCtrl field. Its two
                // frames are the unlocked first frame with no photo, which is eEmpty, and the
                // locked second frame, both of style 3.
                List<IPhotoFrameInfo> frames = Part<PhotoWall_modelCtrl>(UIFlag.ui_photowall, "m_wallModelCtrl").Frames;
                Assert.Equal(new[] { EPhotoFrameState.eEmpty, EPhotoFrameState.eLock }, frames.ConvertAll(f => f.State).ToArray());
                Assert.All(frames, f => Assert.Equal(3, f.StyleID));
            }
            finally
            {
                // Clears the mall goods data so later tests do not see what this login left.
                MallGoodsData.DestroyData();
            }
        }

        // The player's own photo, taken in the upload window, is stored by the photo server and
        // the window's progress ends with no error; the photo scan of that player downloads it.
        [Fact]
        public void ThePhotoTakenInTheUploadWindowIsStoredAndThePlayersPhotoScanDownloadsIt()
        {
            PhotoWallServer server = PhotoWallTests.StartPhotoServer(out int port);
            // Both ports are saved here so finally can put them back after the test points them at
            // the local server.
            int uploadPort = ServerSetting.UploadPort, downloadPort = ServerSetting.DownloadPort;
            ServerSetting.UploadIP = ServerSetting.DownloadIP = "127.0.0.1";
            ServerSetting.UploadPort = ServerSetting.DownloadPort = port;
            // The upload and scan windows work on role 902, so the main player is given that role
            // ID, and the photo file name is built from it.
            CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
            CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr { RoleID = 902 };
            // The kept big photo is named from the role ID and the Big type byte, with the .lwp
            // extension.
            string big = CommonValue.ImageDir + "902_" + (byte)PhotoType.Big + ".lwp";
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_photoupload, UIFlag.ui_world, UIFlag.ui_world);
                GameObject loading = Part<Transform>(UIFlag.ui_photoupload, "m_BigLoading").gameObject;
                // Waits for the big-photo loading marker to hide before the camera tap.
                TickUntil(() => !loading.activeSelf);
                // An empty path sends the camera click event to the window's root object.
                Tap(UIFlag.ui_photoupload, "", "OnFromCameraClickEvent");
                TickUntil(() => File.Exists(big));
                Frame();
                Assert.Equal("", Part<UILabel>(UIFlag.ui_photoupload, "m_BigProgressLabel").text);
                Assert.True(Part<UITexture>(UIFlag.ui_photoupload, "m_BigTexture").gameObject.activeSelf);
                byte[] photo = File.ReadAllBytes(big);
                // Deleting the local copy means the later wait can only pass if the scan window
                // downloads the file again.
                File.Delete(big);

                UIMgr.ShowUISync(UIFlag.ui_photoscan, 902u, UIFlag.ui_world);
                Frame();
                // The photo info reply names role 902 and carries two zero counts, after which the
                // scan window fetches the big photo from the server.
                Reply(GameMsgType.MSG_S2C_GetPhotoInfoRes, b => b.PutUInt(902), b => b.PutUShort(0), b => b.PutUShort(0));
                TickUntil(() => File.Exists(big));
                Assert.Equal(photo, File.ReadAllBytes(big));
            }
            finally
            {
                server.Stop();
                ServerSetting.UploadPort = uploadPort;
                ServerSetting.DownloadPort = downloadPort;
                UnityEngine.Object.DestroyImmediate(CommonLogicData.MainPlayer.gameObject);
                CommonLogicData.MainPlayer = null;
            }
        }

        /// <summary>
        /// Runs frames with 5 ms sleeps until the condition holds or ten seconds pass. The final
        /// assertion makes a timeout fail the test here instead of at a later check.
        /// </summary>
        private static void TickUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Frame();
                Thread.Sleep(5);
            }
            Assert.True(done());
        }
    }
}
