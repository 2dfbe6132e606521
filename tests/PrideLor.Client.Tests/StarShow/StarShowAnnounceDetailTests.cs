using System.Collections.Generic;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.StarShow
{
    public class StarShowAnnounceDetailTests : PlaceholderWindowTestBase
    {
        // A friend chosen for an announcement keeps its photo after the friend chooser was opened
        // and left with its back button (a null choice).
        [Fact]
        public void AChosenFriendKeepsItsPhotoAfterTheChooserIsLeft()
        {
            GameObject page = Placeholder.Make("detail", typeof(StarShowAnnounceDetailCtrl),
                new Dictionary<string, object> { { "m_Friends", new StarShowAnnounceDetailItem[3] } });
            // The chooser stands beside the page, which hides while the chooser shows.
            Transform chooser = page.transform.Find("m_ChooseCtrl");
            chooser.parent = null;
            page.SetActive(true);
            try
            {
                StarShowAnnounceDetailCtrl detail = page.GetComponent<StarShowAnnounceDetailCtrl>();
                StarShowAnnounceDetailItem slot = page.GetComponentInChildren<StarShowAnnounceDetailItem>();
                Reflect.Set(slot, "m_TexGuideNPC", new Texture2D(1, 1));
                detail.Show(new StarShowOfficeAnnounceInfo(), null, 0);
                detail.OnChooseFriends(new List<FriendInfo> { StarShowData.GuideNPC });
                page.SendMessage("OnClickFriend");
                chooser.SendMessage("OnClickBack");
                Assert.True(slot.transform.Find("m_Photo/m_TexIcon").gameObject.activeSelf);
            }
            finally
            {
                Object.DestroyImmediate(chooser.gameObject);
                Object.DestroyImmediate(page);
            }
        }
    }
}
