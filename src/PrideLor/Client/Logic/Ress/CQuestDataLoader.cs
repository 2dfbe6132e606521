/*
 * Turns the quest table's bytes into the quest manager's data. The buffer is wrapped in an
 * XQFileStream, Open is called before QuestMgr.Load reads it, and a false result from Load is only
 * logged.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.MiShu;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the older quest table (MSG_S2C_SendQuestStaticBinData) into StaticData.QuestMgr.
    /// </summary>
    public class CQuestDataLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            XQFileStream xqFileStream = new XQFileStream();
            xqFileStream.Open(bytes);
            if (!StaticData.QuestMgr.Load(xqFileStream))
            {
                Debug.LogError("QuestMgr load data failed!");
            }
        }
    }
}
