/*
 * Decodes a server push with the couple's new intimacy value as one uint; CreateMsg builds fresh
 * instances for decoding.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_S2C_UpdateCoupleIntimacy : GameMsgBase
    {
        public uint m_NewIntimacy;
        public GameMsg_S2C_UpdateCoupleIntimacy() : base(GameMsgType.MSG_S2C_UpdateCoupleIntimacy) 
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewIntimacy = DataIn.GetUInt();
            return true;
		}
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoupleIntimacy();
        }
    }
}
