using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the title table into StaticData.TitleDataMgr, in the layout CTitleManager.Load reads:
    /// a ushort count of titles (id, name, rarity, text, the window's and the room's icons, the
    /// effect's width, tab id), then a ushort count of tabs (id, text).
    /// </summary>
    public class TitleInfoLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            XQFileStream xqFileStream = new XQFileStream();
            xqFileStream.Open(bytes);
            if (!StaticData.TitleDataMgr.Load(xqFileStream))
            {
                Debug.LogError("TitleInfoLoader load data failed!");
            }
        }
    }
}
