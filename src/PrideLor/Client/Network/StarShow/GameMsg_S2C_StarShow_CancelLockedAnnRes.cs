/*
 * Decodes the answer to cancelling a locked agenda entry. The payload is a result byte, the
 * entry's string id read with GetPerfixString, then a count-prefixed list of friend id and flag
 * pairs gathered into a dictionary.
 */
using PrideLor.Client.Common;
using System.Collections.Generic;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 取消锁定议程结果 MSG_S2C_StarShow_CancelLockedAnnRes
    /// </summary>
    public class GameMsg_S2C_StarShow_CancelLockedAnnRes : GameMsgBase
    {
        public StarShowCancleLockedAnnRes m_Res;
        public string m_StrId;
        /// <summary>
        /// key:好友QQ，value:好友有主播许可否
        /// </summary>
        public Dictionary<uint, bool> m_FriendsHasCountDic;

        public GameMsg_S2C_StarShow_CancelLockedAnnRes()
            : base(GameMsgType.MSG_S2C_StarShow_CancelLockedAnnRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The byte is cast to the enum without checking, so an undefined value is kept as a
            // raw number.
            m_Res = (StarShowCancleLockedAnnRes)DataIn.GetByte();
            m_StrId = DataIn.GetPerfixString();
            uint friendId = 0;
            bool hasCount = false;
            // A fresh dictionary is built on each decode, so a count of 0 yields an empty
            // dictionary, not null.
            m_FriendsHasCountDic = new Dictionary<uint, bool>();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                friendId = DataIn.GetUInt();
                hasCount = DataIn.GetBool();
                // A repeated id keeps its first flag and logs an error. Its bytes were already
                // consumed, so later pairs stay aligned.
                if (!m_FriendsHasCountDic.ContainsKey(friendId))
                {
                    m_FriendsHasCountDic.Add(friendId, hasCount);
                }
                else
                {
                    UnityEngine.Debug.LogError("GameMsg_S2C_StarShow_CancelLockedAnnRes has exit id:" + friendId);
                }
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_CancelLockedAnnRes();
        }
    }
}
