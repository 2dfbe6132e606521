using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the shining jewelry's actions into StaticData.ShiningJewelryDataMgr, in the layout
    /// CShiningJewelryDataMgr.Load reads: a ushort count, then per jewelry its item id, action and
    /// effect.
    /// </summary>
    public class ShiningJewelryDataLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            XQFileStream xqFileStream = new XQFileStream();
            xqFileStream.Open(bytes);
            if (!StaticData.ShiningJewelryDataMgr.Load(xqFileStream))
            {
                Debug.LogError("ShiningJewelryDataLoader load data failed!");
            }
        }
    }
}
