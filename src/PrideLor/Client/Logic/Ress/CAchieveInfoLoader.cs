/*
 * Loads achievement definitions from a byte buffer: the buffer is opened in an XQFileStream and
 * passed to the StaticData achievement manager's Load, and an error is logged when the manager is
 * missing or loading reports failure.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    public class CAchieveInfoLoader : StaticDataLoader
    {
        public CAchieveInfoLoader()
        { }

        //-----------------------------------------------------------------------
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            CAchieveInfoManager achieveInfoMgr = StaticData.AchieveInfoMgr;
            if (achieveInfoMgr != null)
            {
                XQFileStream xqFileStream = new XQFileStream();
                // A freshly constructed stream is never null, so Open always runs before Load.
                if (xqFileStream != null)
                {
                    xqFileStream.Open(bytes);
                }

                bool bSuccess = achieveInfoMgr.Load(xqFileStream);
                if (!bSuccess)
                {
                    Debug.LogError("AchieveInfoMgr load data failed!");
                }
            }
            else
            {
                Debug.LogError("AchieveInfoMgr is null!");
            }
        }
    }
}
