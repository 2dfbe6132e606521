using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the fans' interaction actions into StaticData.StarShowFanDataMgr, in the layout
    /// CStarShowFanDataMgr.Load reads: a ushort count, then per action its id, animation, name,
    /// effect, use type, lock flag, unlock money and items.
    /// </summary>
    public class StarShowFanDataLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            XQFileStream xqFileStream = new XQFileStream();
            xqFileStream.Open(bytes);
            if (!StaticData.StarShowFanDataMgr.Load(xqFileStream))
            {
                Debug.LogError("StarShowFanDataLoader load data failed!");
            }
        }
    }
}
