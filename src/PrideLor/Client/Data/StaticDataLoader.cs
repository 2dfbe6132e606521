using System.Collections;
using PrideLor.Client.Loader;

namespace PrideLor.Client.Data
{
    /// <summary>
    /// Base of the loaders of binary static tables: a subclass opens the bytes with an
    /// XQFileStream and hands them to its manager. Load fetches the file the way TxtLoader does
    /// (local copy, else the bundled one) and passes its bytes to LoadDataFromBuffer, null when it
    /// could not be read.
    /// </summary>
    public abstract class StaticDataLoader
    {
        public abstract void LoadDataFromBuffer(byte[] bytes);

        public IEnumerator Load(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir, string fileName)
        {
            TxtLoader loader = new TxtLoader(assetDir, assetWWWDir, inAssetDir, inAssetWWWDir, netAssetDir, fileName);
            IEnumerator itor = loader.LoadTxtConfig();
            while (itor.MoveNext())
            {
                yield return null;
            }
            LoadDataFromBuffer(loader.TxtBytes);
            loader.ReleaseTxtLoader();
        }
    }
}
