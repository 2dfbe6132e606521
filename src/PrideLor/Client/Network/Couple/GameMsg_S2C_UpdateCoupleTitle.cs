/*
 * Decodes a server push with the new couple title as a byte followed by the intimacy as a uint, in
 * that order.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_S2C_UpdateCoupleTitle : GameMsgBase
    {
        public byte m_NewTitle;
        public uint m_NewIntimacy;
        public GameMsg_S2C_UpdateCoupleTitle() : base(GameMsgType.MSG_S2C_UpdateCoupleTitle) 
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewTitle = DataIn.GetByte();
            m_NewIntimacy = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoupleTitle();
        }
    }
}
