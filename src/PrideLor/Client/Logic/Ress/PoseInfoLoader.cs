using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the pose table into StaticData.PoseMgr, in the layout PoseInfoMgr.Load reads: a
    /// ushort count, then per pose its id, the boy's and girl's icons and animations, and its
    /// unlock type with that type's payload.
    /// </summary>
    public class PoseInfoLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            XQFileStream xqFileStream = new XQFileStream();
            xqFileStream.Open(bytes);
            if (!StaticData.PoseMgr.Load(xqFileStream))
            {
                Debug.LogError("PoseInfoLoader load data failed!");
            }
        }
    }
}
