using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Couple;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.photo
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
            typeof(PhotoWallUI_ctrl).GetField("m_mode", flags).SetValue(wnd, EPhotoWallMode.eOthers);
            typeof(PhotoWallUI_ctrl).GetField("m_othersPhotoWallData", flags).SetValue(wnd, view);
            PhotoWallStyle style = new PhotoWallStyle(new PhotoWallConfig { m_nStyleID = 5, m_nMaxPhotoCount = 3 });

            var frames = (List<IPhotoFrameInfo>)typeof(PhotoWallUI_ctrl).GetMethod("UpdateFrames", flags).Invoke(wnd, new object[] { style, style });

            Assert.Equal(new[] { EPhotoFrameState.eHasPhoto, EPhotoFrameState.eEmpty, EPhotoFrameState.eLock },
                frames.ConvertAll(f => f.State).ToArray());
            Assert.All(frames, f => Assert.Equal(5, f.StyleID));
        }
    }
}
