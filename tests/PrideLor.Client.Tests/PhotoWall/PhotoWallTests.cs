/*
 * Tests the photo wall's frame states and its photo transfer. The first test reaches private
 * members of PhotoWallUI_ctrl by reflection to pick the frame state used on another couple's wall.
 * The second test uploads and downloads a photo against a local PhotoWallServer. StartPhotoServer,
 * which the window tests also use, prepares the client's folders and loaders and picks a free
 * loopback port. Run steps a coroutine synchronously with a timeout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Couple;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.PhotoWall
{
    public class PhotoWallTests
    {
        // On another couple's wall a frame with a photo shows it even if also listed open; an open
        // frame is empty; any other frame is locked.
        [Fact]
        public void OthersWallFramesTakePhotoOverOpenOverLock()
        {
            PhotoWallUI_ctrl wnd = new GameObject("PhotoWall").AddComponent<PhotoWallUI_ctrl>();
            GameMSG_S2C_ViewPhotoWallResult view = new GameMSG_S2C_ViewPhotoWallResult();
            view.m_listFramesHasPhoto = new List<int> { 1 };
            view.m_listFramesHasOpen = new List<int> { 1, 2 };
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            // The mode and the viewed wall live in private fields, so reflection sets them;
            // eOthers selects the rule that reads the viewed wall's photo and open lists.
            typeof(PhotoWallUI_ctrl).GetField("m_mode", flags).SetValue(wnd, EPhotoWallMode.eOthers);
            typeof(PhotoWallUI_ctrl).GetField("m_othersPhotoWallData", flags).SetValue(wnd, view);
            // A maximum of 3 photos gives three frames. Frame 1 is in both lists and becomes
            // eHasPhoto. Frame 2 is only open and becomes eEmpty. Frame 3 is in neither list and
            // becomes eLock.
            PhotoWallStyle style = new PhotoWallStyle(new PhotoWallConfig { m_nStyleID = 5, m_nMaxPhotoCount = 3 });

            // UpdateFrames is private and returns the frame list; the same style object fills both
            // arguments.
            var frames = (List<IPhotoFrameInfo>)typeof(PhotoWallUI_ctrl).GetMethod("UpdateFrames", flags).Invoke(wnd, new object[] { style, style });

            Assert.Equal(new[] { EPhotoFrameState.eHasPhoto, EPhotoFrameState.eEmpty, EPhotoFrameState.eLock },
                frames.ConvertAll(f => f.State).ToArray());
            Assert.All(frames, f => Assert.Equal(5, f.StyleID));
        }

        /// <summary>
        /// The client's folders and loaders as the start sets them, and the photo server stand-in
        /// on a free port of this machine.
        /// </summary>
        internal static PhotoWallServer StartPhotoServer(out int port)
        {
            // The value is thrown away; reading the static field makes CommonValueListener's
            // static initialization run before the loaders start.
            string unused = CommonValueListener.RegistListener;
            PrideLor.Client.Logic.Ress.ClientResourcesMgr.InitGameLoader();
            // Binding to port 0 makes the system pick a free port. The listener is stopped right
            // away so the port is released for the server to bind.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            PhotoWallServer server = new PhotoWallServer(port);
            server.Start();
            return server;
        }

        // A photo the edit window uploads for a frame is what that frame's download then keeps.
        [Fact]
        public void APhotoUploadedForAFrameComesBackOnItsDownload()
        {
            PhotoWallServer server = StartPhotoServer(out int port);
            // Upload and download both go to loopback on the picked port, so the two calls below
            // meet the same server.
            ServerSetting.PhotoWallUploadIP = ServerSetting.PhotoWallDownloadIP = "127.0.0.1";
            ServerSetting.PhotoWallUploadPort = ServerSetting.PhotoWallDownloadPort = port;
            byte[] photo = { 1, 2, 3, 4 };
            // The download keeps the file under ImageDir with the .lwp extension. Any old copy is
            // deleted first, so the final read can only see this run's download.
            string kept = CommonValue.ImageDir + PhotoWallUI_loaderhelp.GetPhotoName(null, 901, 2, PhotoType.Small) + ".lwp";
            if (File.Exists(kept))
            {
                File.Delete(kept);
            }
            EPhotoWallError uploaded = EPhotoWallError.eNone, downloaded = EPhotoWallError.eNone;
            try
            {
                // The upload is sent as Big and the download asks for Small. The final assertion
                // still requires the same four bytes back for frame 2 of 901.
                Run(PhotoWallUI_loaderhelp.UploadPhoto(null, new PhotoInfo { m_Bytes = photo }, 901, 2, PhotoType.Big, null, e => uploaded = e));
                Run(PhotoWallUI_loaderhelp.DownLoadPhoto(null, 901, 2, PhotoType.Small, e => downloaded = e));
            }
            finally
            {
                // Stopped in finally so the port is released even if a routine throws.
                server.Stop();
            }

            Assert.Equal(EPhotoWallError.eSuccess, uploaded);
            Assert.Equal(EPhotoWallError.eSuccess, downloaded);
            Assert.Equal(photo, File.ReadAllBytes(kept));
        }

        /// <summary>
        /// Steps a coroutine until it ends or ten seconds pass, sleeping 5 ms between steps so
        /// socket work can progress. Yielded values are not inspected. On a timeout it simply
        /// returns, and the caller's assertions report the failure.
        /// </summary>
        private static void Run(IEnumerator routine)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (routine.MoveNext() && DateTime.Now < end)
            {
                Thread.Sleep(5);
            }
        }
    }
}
