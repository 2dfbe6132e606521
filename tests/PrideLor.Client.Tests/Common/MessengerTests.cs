/*
 * Checks the static Messenger event bus: listeners added under a name get broadcasts until they
 * are removed, and a name is bound to one callback signature. The bus is shared by all tests, so
 * each test uses its own event names and removes what it adds.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using Xunit;

namespace PrideLor.Client.Tests.Common
{
    public class MessengerTests
    {
        [Fact]
        public void BroadcastReachesListenersUntilTheyAreRemoved()
        {
            int got = 0;
            Callback<int> onGold = n => got += n;
            Messenger<int>.AddListener("TestGoldChanged", onGold);
            Messenger<int>.Broadcast("TestGoldChanged", 5);
            Messenger<int>.RemoveListener("TestGoldChanged", onGold);
            Messenger<int>.Broadcast("TestGoldChanged", 7);

            // Only the broadcast of 5 counts; the 7 sent after removal must not reach the
            // callback.
            Assert.Equal(5, got);
        }

        [Fact]
        public void OneEventNameKeepsOneSignature()
        {
            Callback onOpen = () => { };
            Messenger.AddListener("TestOpen", onOpen);
            try
            {
                // A name already holding a no-argument listener refuses a one-argument listener,
                // and REQUIRE_LISTENER mode throws for a name with no listener.
                Assert.Throws<InvalidOperationException>(() => Messenger<string>.AddListener("TestOpen", s => { }));
                Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast("TestNobodyListens", MessengerMode.REQUIRE_LISTENER));
            }
            finally
            {
                Messenger.RemoveListener("TestOpen", onOpen);
            }
        }
    }
}
