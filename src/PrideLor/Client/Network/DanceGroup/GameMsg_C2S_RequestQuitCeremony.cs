using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Asks to leave the ceremony room, and where to.
    /// </summary>
    public class GameMsg_C2S_RequestQuitCeremony : GameMsgBase
    {
        public ECeremonyRoomQuitTo m_QuitTo;

        public GameMsg_C2S_RequestQuitCeremony()
            : base(GameMsgType.MSG_C2S_RequestQuitCeremony)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_QuitTo);
            return true;
        }
    }
}
