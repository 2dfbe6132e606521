/*
 * Loads studio configuration from a byte buffer: the buffer is opened in an XQFileStream and
 * handed to the StaticData studio info manager's LoadStudioInfo, and an error is logged when the
 * manager is missing or loading reports failure.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;
using PrideLor.Client.Data.Studio;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// 作品室数据加载类
    /// </summary>
    public class StudioDataLoader : StaticDataLoader
    {
        public StudioDataLoader() 
        {}

        //-----------------------------------------------------------------------
        /// <summary>
        /// 在此加载数据
        /// </summary>
        /// <param name="bytes">数据内容</param>
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            CStudioInfoManager studioInfoMgr = StaticData.StudioInfoMgr;
            if (studioInfoMgr != null)
            {
                XQFileStream xqFileStream = new XQFileStream();
                if (xqFileStream != null)
                {
                    xqFileStream.Open(bytes);
                }
                
                // This table backs StudioInfoMgr.GetStudioActionGroupByID, which the studio player
                // style uses to look up group pose clip names by position.
                bool bSuccess = studioInfoMgr.LoadStudioInfo(xqFileStream);
                if (!bSuccess)
                {
                    Debug.LogError("StudioDataLoader load data failed!");
                }
            }
            else
            {
                Debug.LogError("StudioDataLoader is null!");
            }
        }

    }
}
