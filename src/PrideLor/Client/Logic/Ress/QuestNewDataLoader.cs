using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.MiShu;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the quest table (the packs of MSG_S2C_SendQuestNewStaticBinData joined) into StaticData.QuestNewMgr.
    /// </summary>
    public class QuestNewDataLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            XQFileStream xqFileStream = new XQFileStream();
            xqFileStream.Open(bytes);
            if (!StaticData.QuestNewMgr.Load(xqFileStream))
            {
                Debug.LogError("QuestNewMgr load data failed!");
            }
        }
    }
}
