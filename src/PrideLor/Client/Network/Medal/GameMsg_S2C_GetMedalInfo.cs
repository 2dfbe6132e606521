/*
 * Decodes the medal infos the server returns. A ushort count comes first, then each new MedalInfo
 * reads its own bytes from the buffer in turn, so each entry's decoding decides where the next one
 * starts.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The medals asked for with GameMsg_C2S_GetMedalInfo: a ushort count, then each medal's info.
    /// </summary>
    public class GameMsg_S2C_GetMedalInfo : GameMsgBase
    {
        /// <summary>
        /// Filled only by appending. It starts empty in each instance from CreateMsg, so it never
        /// mixes two messages.
        /// </summary>
        public List<MedalInfo> m_listInfos = new List<MedalInfo>();

        public GameMsg_S2C_GetMedalInfo()
            : base(GameMsgType.MSG_S2C_GET_MEDALINFO)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A count of 0 yields an empty list and reads nothing more.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                MedalInfo info = new MedalInfo();
                info.doDecode(DataIn);
                m_listInfos.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMedalInfo();
        }
    }
}
