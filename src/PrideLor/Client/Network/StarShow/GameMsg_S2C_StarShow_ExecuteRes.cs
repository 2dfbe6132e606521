/*
 * Decodes the reply to a task execution. The payload is a result byte cast to StarShowExecuteRes,
 * the task index as an unsigned short, then a count-prefixed list of friend id and flag pairs.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 执行返回 MSG_S2C_StarShow_ExecuteRes
    /// </summary>
    public class GameMsg_S2C_StarShow_ExecuteRes : GameMsgBase
    {
        public StarShowExecuteRes m_ExecuteRes;
        public ushort m_nIndex;
        /// <summary>
        /// key:好友QQ，value:好友有主播许可否
        /// </summary>
        public Dictionary<uint, bool> m_FriendsHasCountDic;

        public GameMsg_S2C_StarShow_ExecuteRes()
            : base(GameMsgType.MSG_S2C_StarShow_ExecuteRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ExecuteRes = (StarShowExecuteRes)DataIn.GetByte();
            m_nIndex = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            uint friendId = 0;
            bool hasCount = false;
            // Created anew on every decode, so zero pairs give an empty dictionary, not null.
            m_FriendsHasCountDic = new Dictionary<uint, bool>();
            for (ushort i = 0; i < count; ++i)
            {
                friendId = DataIn.GetUInt();
                hasCount = DataIn.GetBool();
                // On a duplicate id the first flag wins and an error is logged. Both values are
                // already read, so the buffer position stays correct for the next pair.
                if (!m_FriendsHasCountDic.ContainsKey(friendId))
                {
                    m_FriendsHasCountDic.Add(friendId, hasCount);
                }
                else
                {
                    Debug.LogError("GameMsg_S2C_StarShow_ExecuteRes.doDecode m_FriendsHasCountDic contains key:" + friendId);
                }
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_ExecuteRes();
        }
    }
}
