/*
 * Decodes a host handover as seven fields in a fixed order: four bytes for the two hosts' types
 * and the new host's seat, a length-prefixed password, then the old host's seat and state.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host moved from one seat to another, with the room password the new host holds.
    /// </summary>
    public class GameMsg_S2C_PromoteRoomOwnerSuc : GameMsgBase
    {
        public byte m_nNewHostType;
        public byte m_nOldHostType;
        public byte m_nNewHostPos;
        public byte m_nNewHostState;
        public string m_strRoomPwd;
        public byte m_nOldHostPos;
        public byte m_nOldHostState;

        public GameMsg_S2C_PromoteRoomOwnerSuc()
            : base(GameMsgType.MSG_S2C_PromoteRoomHostSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nNewHostType = DataIn.GetByte();
            m_nOldHostType = DataIn.GetByte();
            m_nNewHostPos = DataIn.GetByte();
            m_nNewHostState = DataIn.GetByte();
            // The password sits between the new host's bytes and the old host's. Reading it
            // anywhere else would shift the old host's position and state onto the wrong bytes.
            m_strRoomPwd = DataIn.GetPerfixString();
            m_nOldHostPos = DataIn.GetByte();
            m_nOldHostState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PromoteRoomOwnerSuc();
        }
    }
}
