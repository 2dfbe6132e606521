/*
 * Decodes a ushort error code, a ushort kind and a list of unlocked ushort ids. All three are read
 * regardless of the error code.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The badges or effects of one kind (0 ordinary, 1 advanced, 2 luxury) the group has unlocked.
    /// </summary>
    public class GameMsg_S2C_SelectDanceGroupTuanhuiResult : GameMsgBase
    {
        public ushort m_nErrorCode;
        public ushort m_nType;
        /// <summary>
        /// doDecode replaces this list rather than appending to it, so the initial empty list is
        /// dropped on decode.
        /// </summary>
        public List<ushort> m_ListUnlockIds = new List<ushort>();

        public GameMsg_S2C_SelectDanceGroupTuanhuiResult()
            : base(GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            m_nType = DataIn.GetUShort();
            // Passes an explicit reader that GetList calls for each ushort id, so the list framing
            // itself is left to GetList.
            m_ListUnlockIds = DataIn.GetList<ushort>(buffer => buffer.GetUShort());
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectDanceGroupTuanhuiResult();
        }
    }
}
