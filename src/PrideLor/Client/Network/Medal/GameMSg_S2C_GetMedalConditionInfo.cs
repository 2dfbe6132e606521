/*
 * Decodes the medal conditions the server sends. doDecode reads a ushort count, then has each new
 * MedalConditionInfo decode itself in turn from the shared buffer. Every entry must consume
 * exactly its own bytes, or the ones after it are read out of step.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The medals still to be got, answering GameMsg_C2S_GetMedalConditionInfo: a ushort count, then
    /// each medal's condition.
    /// </summary>
    public class GameMSg_S2C_GetMedalConditionInfo : GameMsgBase
    {
        /// <summary>
        /// Entries are appended and never cleared, which works because CreateMsg gives every
        /// message a fresh, empty list.
        /// </summary>
        public List<MedalConditionInfo> m_listConditions = new List<MedalConditionInfo>();

        public GameMSg_S2C_GetMedalConditionInfo()
            : base(GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            // The int index runs from 0 up to the ushort count, so a zero count leaves the list
            // empty.
            for (int i = 0; i < count; i++)
            {
                MedalConditionInfo info = new MedalConditionInfo();
                info.doDecode(DataIn);
                m_listConditions.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSg_S2C_GetMedalConditionInfo();
        }
    }
}
