using System.IO;
using System.Text;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Studio;
using Xunit;

namespace PrideLor.Client.Tests.Data
{
    public class LoaderTests
    {
        // A binary table read with XQFileStream: the first row of an id is kept, a repeat is dropped.
        [Fact]
        public void StudioTablesLoadFromBytes()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((ushort)2);
            foreach (string name in new[] { "curtain_a", "curtain_b" })
            {
                w.Write(7u);
                w.Write((ushort)name.Length); w.Write(Encoding.UTF8.GetBytes(name));
                w.Write((ushort)name.Length); w.Write(Encoding.UTF8.GetBytes(name));
                w.Write(0u); w.Write((ushort)0);
            }
            for (int i = 0; i < 4; ++i)
            {
                w.Write((ushort)0);
            }
            XQFileStream file = new XQFileStream();
            file.Open(ms.ToArray());

            CStudioInfoManager mgr = new CStudioInfoManager();
            Assert.True(mgr.LoadStudioInfo(file));
            Assert.Equal("curtain_a", mgr.GetStudioBGByID(7).m_strTexture);
        }
    }
}
