/*
 * Covers three pieces of the loading flow, each driven by the same global messages or frame ticks
 * the game uses. The loading screen counts SHOW_LOADING broadcasts and can be forced shut. The
 * dots label cycles its text on simulated time. A message wait ends on its reply or, failing that,
 * calls its timeout callback.
 */
using System.Reflection;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Loading
{
    public class LoadingTests
    {
        [Fact]
        public void TheLoadingScreenStaysUntilEveryShowIsHidden()
        {
            LoadingControl loading = new GameObject("Loading").AddComponent<LoadingControl>();
            try
            {
                // Two shows and then one hide leave one show still open, so the screen must stay
                // active.
                Messenger<bool>.Broadcast("SHOW_LOADING", true);
                Messenger<bool>.Broadcast("SHOW_LOADING", true);
                Messenger<bool>.Broadcast("SHOW_LOADING", false);
                Assert.True(loading.gameObject.activeSelf);

                // The second hide balances the second show, and only then does the object
                // deactivate.
                Messenger<bool>.Broadcast("SHOW_LOADING", false);
                Assert.False(loading.gameObject.activeSelf);

                Messenger<bool>.Broadcast("SHOW_LOADING", true);
                // HIDE_VIOLENTLY closes the screen even though the last show was never matched by
                // a hide.
                Messenger.Broadcast("HIDE_VIOLENTLY");
                Assert.False(loading.gameObject.activeSelf);
            }
            finally
            {
                // Runs in finally so a failed assert still removes the object, which would
                // otherwise keep listening to the global messages in later tests.
                Object.DestroyImmediate(loading.gameObject);
            }
        }

        [Fact]
        public void TheLoadingDotsGrowEveryHalfSecondAndStartAgainAfterThree()
        {
            GameObject go = new GameObject("LoadingPoint");
            UILabel label = go.AddComponent<UILabel>();
            LoadingPointLabel point = go.AddComponent<LoadingPointLabel>();
            // The component writes into the label held in its private m_LabelPoint field, so the
            // test fills that field through reflection before any tick.
            typeof(LoadingPointLabel).GetField("m_LabelPoint", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(point, label);

            // Ticks add up: at 0.1s the text is "..", at 0.4s still "..", at 0.7s "...", and at
            // 1.3s it has wrapped back to ".".
            Engine.Tick(0.1f);
            Assert.Equal("..", label.text);
            Engine.Tick(0.3f);
            Assert.Equal("..", label.text);
            Engine.Tick(0.3f);
            Assert.Equal("...", label.text);
            Engine.Tick(0.6f);
            Assert.Equal(".", label.text);
            Object.Destroy(go);
        }

        [Fact]
        public void AWaitEndsWhenItsReplyArrivesAndCallsItsCallbackWhenNoneComes()
        {
            MainLogicScope.With(() =>
            {
                int timeouts = 0;
                // The message argument is null and the wait is keyed on the reply type; the lambda
                // counts how often the wait gives up.
                MsgSender.SendMsg<GameMsg_C2S_GetHomeInfo>(null, () => timeouts++, GameMsgType.MSG_S2C_GetHomeInfoRes);
                MainLogicScope.Run(1);
                // The reply arrives one frame after the send, well inside the wait, so the twenty
                // later frames must pass without a timeout.
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetHomeInfoRes, LogicNet.Body(b => b.PutUShort(0)));
                MainLogicScope.Run(20);
                Assert.Equal(0, timeouts);

                // The same request again, with no reply this time; twenty frames are enough for
                // the wait to run out and call back exactly once.
                MsgSender.SendMsg<GameMsg_C2S_GetHomeInfo>(null, () => timeouts++, GameMsgType.MSG_S2C_GetHomeInfoRes);
                MainLogicScope.Run(20);
                Assert.Equal(1, timeouts);
            });
        }
    }
}
