using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the transform table into StaticData.TransfomrInfoMgr, in the layout
    /// CTransfomrInfoMgr.Load reads: a ushort count, then per row its id, name and the uint item of
    /// each cloth part (hair to feet, skin, the whole-body cloth, suit, tattoos, leg wear).
    /// </summary>
    public class TransformInfoLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            XQFileStream xqFileStream = new XQFileStream();
            xqFileStream.Open(bytes);
            if (!StaticData.TransfomrInfoMgr.Load(xqFileStream))
            {
                Debug.LogError("TransformInfoLoader load data failed!");
            }
        }
    }
}
