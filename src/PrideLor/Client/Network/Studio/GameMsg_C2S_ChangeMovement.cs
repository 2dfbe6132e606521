namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The host asks for a group action.
    /// </summary>
    public class GameMsg_C2S_ChangeMovement : GameMsgBase
    {
        public byte m_bMovementID;

        public GameMsg_C2S_ChangeMovement() : base(GameMsgType.MSG_C2S_ChangeMovement) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_bMovementID);
            return true;
        }
    }
}
