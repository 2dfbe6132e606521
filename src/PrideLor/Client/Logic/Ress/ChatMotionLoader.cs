/*
 * Loads chat motion data from a byte buffer: the buffer is opened in an XQFileStream and handed to
 * the StaticData chat manager's LoadMotion, and an error is logged when the manager is missing or
 * loading reports failure.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;
using PrideLor.Client.Data.Chat;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// 聊天动作加载类
    /// </summary>
    public class ChatMotionLoader : StaticDataLoader
    {
        public ChatMotionLoader()
        { }

        //-----------------------------------------------------------------------
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            CChatMotionMgr chatMotionMgr = StaticData.ChatDataMgr;
            if (chatMotionMgr != null)
            {
                XQFileStream xqFileStream = new XQFileStream();
                if (xqFileStream != null)
                {
                    xqFileStream.Open(bytes);
                }

                // Failure is only logged; nothing is thrown here, and the manager keeps whatever
                // state LoadMotion left.
                bool bSuccess = chatMotionMgr.LoadMotion(xqFileStream);
                if (!bSuccess)
                {
                    Debug.LogError("ChatMotionLoader load data failed!");
                }
            }
            else
            {
                Debug.LogError("ChatMotionLoader is null!");
            }
        }
    }
}
