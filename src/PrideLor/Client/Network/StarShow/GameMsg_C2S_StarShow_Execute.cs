/*
 * Builds the request to execute a task. doEncode writes the task index, a signed rate, then an
 * optional friend list as a count followed by that many unsigned ids.
 */
using System.Collections.Generic;
using System.Collections;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 执行任务 MSG_C2S_StarShow_Execute
    /// </summary>
    public class GameMsg_C2S_StarShow_Execute : GameMsgBase
    {
        public ushort m_nIndex;
        public int m_nRate;
        /// <summary>
        /// 如果没有好友或不包括好友，则传入null
        /// </summary>
        public IList<uint> m_FriendList;

        public GameMsg_C2S_StarShow_Execute()
            : base(GameMsgType.MSG_C2S_StarShow_Execute)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nIndex);
            DataOut.PutInt(m_nRate);
            // A null list is encoded as count 0 with no ids after it; for example, friends [5, 9]
            // write 2, then 5 and 9.
            ushort count = (ushort)(null == m_FriendList ? 0 : m_FriendList.Count);
            DataOut.PutUShort(count);
            for (ushort i = 0; i < count; ++i)
            {
                DataOut.PutUInt(m_FriendList[i]);
            }
            return true;
        }
    }
}
