namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The VIP tip the player has seen.
    /// </summary>
    public class GameMsg_C2S_SetVipTipState : GameMsgBase
    {
        public byte m_VIPTipsType;

        public GameMsg_C2S_SetVipTipState()
            : base(GameMsgType.MSG_C2S_SetVipTipState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_VIPTipsType);
            return true;
        }
    }
}
