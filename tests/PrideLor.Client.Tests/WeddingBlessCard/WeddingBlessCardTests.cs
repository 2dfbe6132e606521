/*
 * Covers three parts of bless cards: loading a style's large texture through ExtraLoader,
 * selecting a style only when the result is zero, and reading repeated style lists without
 * duplicates. Each test clears the static data it touched.
 */
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.WeddingBlessCard
{
    public class WeddingBlessCardTests
    {
        // A bless card shows once its style's big texture has loaded: the shipped style's art
        // loads from the extra textures' folder, and a style with no art there gives none (the
        // card then tips GetBlessStyle_Error).
        [Fact]
        public void TheShippedStylesArtLoadsAndAStyleWithNoArtHasNone()
        {
            string unused = CommonValueListener.RegistListener;
            // The game loader is set up before the textures load, and each load is drained to its
            // end before the textures are queried.
            ClientResourcesMgr.InitGameLoader();
            Steps.Drain(ExtraLoader.LoadExtraTextureSync("blesscard1"));
            Steps.Drain(ExtraLoader.LoadExtraTextureSync("blesscard9"));

            Assert.NotNull(ExtraLoader.GetExtraTexture("blesscard1"));
            Assert.Null(ExtraLoader.GetExtraTexture("blesscard9"));
            // Both names are released, including the one that loaded nothing.
            ExtraLoader.ReleaseExtraTexture("blesscard1");
            ExtraLoader.ReleaseExtraTexture("blesscard9");
        }

        [Fact]
        public void BlessCardStyleIsSelectedOnlyOnSuccess()
        {
            NetMsgObserver observer = new NetMsgObserver();
            BlessCardLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            BlessCardData.m_BlessCardInfo = new WeddingBlessCardInfo();
            // A reply is the style ID then a result: 5 with result 1 leaves the style at 0, while
            // 5 with result 0 selects it.
            NetWriteBuffer refused = new NetWriteBuffer();
            refused.PutInt(5);
            refused.PutInt(1);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SelectBlessCardStyleResult, refused);
            Assert.Equal(0, BlessCardData.m_BlessCardInfo.m_StyleId);
            NetWriteBuffer accepted = new NetWriteBuffer();
            accepted.PutInt(5);
            accepted.PutInt(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SelectBlessCardStyleResult, accepted);
            observer.Disable();
            Assert.Equal(5, BlessCardData.m_BlessCardInfo.m_StyleId);
            BlessCardData.m_BlessCardInfo = null;
        }

        // The couple block comes with every login: a style given again is listed once.
        [Fact]
        public void AStyleGivenAgainIsListedOnce()
        {
            // One style: a count of 1, an int ID, fourteen zero bytes, small and big texture names
            // and a flag; reading the same bytes twice must still leave one listed style.
            NetWriteBuffer styles = LogicNet.Body(b => b.PutUShort(1), b => b.PutInt(1), LogicNet.Zeros(14), b => b.PutString("small"), b => b.PutString("big"), b => b.PutBool(true));
            BlessCardData.SerializeCardStyleData(new NetReadBuffer(styles.ToArray()));
            BlessCardData.SerializeCardStyleData(new NetReadBuffer(styles.ToArray()));
            Assert.Single(BlessCardData.m_SortStyleList);
            BlessCardData.ClearBlessCardData();
        }
    }
}
