/*
 * Client request that encodes a list of byte slot indexes as a ushort count followed by one byte
 * each; e.g. {1, 3} is written as count 2, then 1, then 3.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// Deletes the saved outfit groups of the given slot indexes.
    /// </summary>
    public class GameMsg_C2S_TShow_DeleteClothGroup : GameMsgBase
    {
        public List<byte> m_listGroups = new List<byte>();

        public GameMsg_C2S_TShow_DeleteClothGroup()
            : base(GameMsgType.MSG_C2S_TShow_DeleteClothGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listGroups.Count);
            for (int i = 0; i < m_listGroups.Count; i++)
            {
                DataOut.PutByte(m_listGroups[i]);
            }
            return true;
        }
    }
}
