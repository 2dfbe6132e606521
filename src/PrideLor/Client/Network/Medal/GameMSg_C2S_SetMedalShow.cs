using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The medals to show on the player: a ushort count, then each id.
    /// </summary>
    public class GameMSg_C2S_SetMedalShow : GameMsgBase
    {
        public List<int> m_listIDs = new List<int>();

        public GameMSg_C2S_SetMedalShow()
            : base(GameMsgType.MSG_C2S_MEDAL_SHOW)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listIDs.Count);
            for (int i = 0; i < m_listIDs.Count; i++)
            {
                DataOut.PutInt(m_listIDs[i]);
            }
            return true;
        }
    }
}
