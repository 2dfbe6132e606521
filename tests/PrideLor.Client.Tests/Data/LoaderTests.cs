/*
 * Tests two loaders. In the first, StudioDataLoader reads a binary table built in memory into
 * StaticData. In the second, WWWDownLoaderConfig compares the client and server version lists, and
 * TxtLoader then reads each text table from the local copy or from the net folder. That test works
 * in a fresh temp directory and turns the download switch off again in its finally block.
 */
using System.IO;
using System.Text;
using PrideLor.Client.Data;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Ress;
using Xunit;

namespace PrideLor.Client.Tests.Data
{
    public class LoaderTests
    {
        // A binary table through its StaticDataLoader into StaticData: the first row of an id is kept,
        // a repeat is dropped.
        [Fact]
        public void StudioTablesLoadFromBytes()
        {
            // The table is a ushort row count, then the rows, then four ushort zeros that end the
            // buffer.
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((ushort)2);
            foreach (string name in new[] { "curtain_a", "curtain_b" })
            {
                // Both rows use id 7, so curtain_b is the repeat that the table drops.
                w.Write(7u);
                // Each string is written as a ushort length and then its UTF-8 bytes; these names
                // are ASCII, so Length equals the byte count.
                w.Write((ushort)name.Length); w.Write(Encoding.UTF8.GetBytes(name));
                w.Write((ushort)name.Length); w.Write(Encoding.UTF8.GetBytes(name));
                w.Write(0u); w.Write((ushort)0);
            }
            for (int i = 0; i < 4; ++i)
            {
                w.Write((ushort)0);
            }
            new StudioDataLoader().LoadDataFromBuffer(ms.ToArray());

            Assert.Equal("curtain_a", StaticData.StudioInfoMgr.GetStudioBGByID(7).m_strTexture);
        }

        // A table the server lists in another version than the client's comes from the net folder,
        // through the download queue; one it lists in the same version is read from the local copy.
        [Fact]
        public void TxtLoaderDownloadsOnlyWhatTheServerUpdated()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
            Directory.CreateDirectory(dir + "net");
            File.WriteAllText(dir + "a.txt", "local a");
            File.WriteAllText(dir + "b.txt", "local b");
            File.WriteAllText(dir + "net/a.txt", "new a");
            File.WriteAllText(dir + "net/b.txt", "new b");
            // The client lists both tables at version 1. The server lists a.txt at 2 and b.txt at
            // 1, so only a.txt differs.
            File.WriteAllText(dir + "client.cfg", "a.txt=1\nb.txt=1\n");
            try
            {
                // The download switch, both parses and both parsed flags are set before
                // CheckResVersion runs the comparison.
                WWWDownLoaderConfig.IsDownLoadOpen = true;
                WWWDownLoaderConfig.ParseClientResourcesConfig(dir, "client.cfg");
                WWWDownLoaderConfig.HasParseClientConfig = true;
                WWWDownLoaderConfig.ParseServerResourcesConfig("server.cfg", "a.txt=2\nb.txt=1\n");
                WWWDownLoaderConfig.HasParseServerConfig = true;
                WWWDownLoaderConfig.CheckResVersion();

                Assert.Equal("new a", Read(dir, "a.txt"));
                Assert.Equal("local b", Read(dir, "b.txt"));
            }
            finally
            {
                WWWDownLoaderConfig.IsDownLoadOpen = false;
            }
        }

        private static string Read(string dir, string fileName)
        {
            // Every folder argument is dir except the net one, dir + "net/", so the two copies of
            // each file differ only by folder.
            TxtLoader loader = new TxtLoader(dir, dir, dir, dir, dir + "net/", fileName);
            var itor = loader.LoadTxtConfig();
            // The empty loop drives the loader's enumerator to its end, so the load finishes
            // before TxtBytes is read.
            while (itor.MoveNext())
            {
            }
            return Encoding.UTF8.GetString(loader.TxtBytes);
        }
    }
}
