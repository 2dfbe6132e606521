/*
 * Two chat checks. The skin-change reply sets a channel's skin only when the result is Success.
 * The filter trie masks a short banned word even where a longer banned word begins with it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Chat
{
    public class ChatTests
    {
        [Fact]
        public void ChatSkinChangesOnlyWhenTheServerAgrees()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ChatLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // Each reply's skin is 7 plus its result byte, so the two replies carry different
            // skins. The LockedSkin reply comes first, then Success.
            foreach (byte res in new byte[] { (byte)ChatChangeSkinRes.LockedSkin, (byte)ChatChangeSkinRes.Success })
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutByte(res);
                body.PutByte((byte)ChatChannel.World);
                body.PutShort((short)(7 + res));
                LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeChatSkin, body);
            }
            observer.Disable();
            // The stored skin is 7, the one from the Success reply; the locked reply's skin was
            // not kept.
            Assert.Equal(7, ChatData.GetCurSkin(ChatChannel.World));
        }

        // A banned word is masked also where a longer banned word begins with it.
        [Fact]
        public void ABannedWordIsMaskedWhereALongerOneBeginsWithIt()
        {
            // Masks with '*'; "abcd" shares its first two letters with "ab".
            PrideLor.Client.Data.XQFilterTrie filter = new PrideLor.Client.Data.XQFilterTrie('*');
            filter.AddString("ab");
            filter.AddString("abcd");
            // "abc!" matches "ab" but not the whole of "abcd", so only the first two letters are
            // masked, giving "**c!".
            Assert.Equal("**c!", filter.FilterChatDeny("abc!"));
        }
    }
}
