using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Ress;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Share
{
    /// <summary>
    /// The share texts shipped in assets/StaticData, parsed with the login screen's required
    /// tables, as a micro-blog share takes its text.
    /// </summary>
    public class ShareTests
    {
        // A share's text is the [Text] line followed by lines of the platform's own section.
        [Fact]
        public void AMicroBlogShareTakesTheTextThenItsPlatformsLines()
        {
            IEnumerator itor = ClientResourcesMgr.LoadRequiredResource();
            while (itor.MoveNext())
            {
                Engine.Tick(0.033f);
            }
            string content = ShareContentMgr.GetContent(SharePlatform.SinaWeibo);
            Assert.StartsWith("A photo from the dance floor.#Dance#", content);
        }
    }
}
