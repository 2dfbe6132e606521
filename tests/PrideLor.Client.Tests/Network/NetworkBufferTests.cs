/*
 * Decodes hand-built bodies. A quick-create-account reply shows prefixed strings decoding in
 * order, empty and non-ASCII ones included. A create-role requirement whose count promises more
 * strings than the body holds makes the decode throw, after it has kept the strings it managed to
 * read.
 */
using System.IO;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using Xunit;

namespace PrideLor.Client.Tests.Network
{
    public class NetworkBufferTests
    {
        [Fact]
        public void PrefixedStringsDecodeInOrderAndEmptyStaysEmpty()
        {
            NetWriteBuffer DataOut = new NetWriteBuffer();
            // A result byte, an empty error string, the account, then a non-ASCII password to
            // check that multi-byte text decodes.
            DataOut.PutByte(0);
            DataOut.PutString("");
            DataOut.PutString("acc");
            DataOut.PutString("密码");
            GameMsg_QuickCreateAccountRes res = new GameMsg_QuickCreateAccountRes();

            Assert.True(res.doDecode(new NetReadBuffer(DataOut.ToArray())));
            Assert.Equal("", res.m_strError);
            Assert.Equal("acc", res.m_strAccount);
            Assert.Equal("密码", res.m_strPwd);
        }

        [Fact]
        public void CountPastTheEndOfTheBodyThrows()
        {
            NetWriteBuffer DataOut = new NetWriteBuffer();
            // With a count of 3 but two strings, the third read runs off the end and throws. The
            // two strings read first are already in m_LoadingAD.
            DataOut.PutUShort(3);
            DataOut.PutString("a");
            DataOut.PutString("b");
            GameMsg_S2C_RequireCreateRole msg = new GameMsg_S2C_RequireCreateRole();

            Assert.Throws<EndOfStreamException>(() => msg.doDecode(new NetReadBuffer(DataOut.ToArray())));
            Assert.Equal(new[] { "a", "b" }, msg.m_LoadingAD);
        }
    }
}
