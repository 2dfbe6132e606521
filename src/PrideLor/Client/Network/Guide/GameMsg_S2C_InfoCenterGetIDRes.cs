/*
 * Reads the requested info-center entries as a ushort count followed by InfoCenterTranFull records
 * from the MsgBox namespace, each decoding itself from the same buffer.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.MsgBox;

namespace PrideLor.Client.Network.Guide
{
    /// <summary>
    /// The notices asked for by id, a ushort count of InfoCenterTranFull.
    /// </summary>
    public class GameMsg_S2C_InfoCenterGetIDRes : GameMsgBase
    {
        public List<InfoCenterTranFull> m_listInfos = new List<InfoCenterTranFull>();

        public GameMsg_S2C_InfoCenterGetIDRes()
            : base(GameMsgType.Msg_S2C_InfoCenterGetIDRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first means a second decode replaces the list instead of appending; without
            // it, decoding counts 2 then 3 would leave 5 entries.
            m_listInfos.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                InfoCenterTranFull info = new InfoCenterTranFull();
                info.doDecode(DataIn);
                m_listInfos.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InfoCenterGetIDRes();
        }
    }
}
