using System.Collections;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.BlessCard
{
    public class BlessCardArtTests
    {
        // A bless card shows once its style's big texture has loaded: the shipped style's art
        // loads from the extra textures' folder, and a style with no art there gives none (the
        // card then tips GetBlessStyle_Error).
        [Fact]
        public void TheShippedStylesArtLoadsAndAStyleWithNoArtHasNone()
        {
            string unused = CommonValueListener.RegistListener;
            ClientResourcesMgr.InitGameLoader();
            Steps.Drain(ExtraLoader.LoadExtraTextureSync("blesscard1"));
            Steps.Drain(ExtraLoader.LoadExtraTextureSync("blesscard9"));

            Assert.NotNull(ExtraLoader.GetExtraTexture("blesscard1"));
            Assert.Null(ExtraLoader.GetExtraTexture("blesscard9"));
            ExtraLoader.ReleaseExtraTexture("blesscard1");
            ExtraLoader.ReleaseExtraTexture("blesscard9");
        }
    }
}
