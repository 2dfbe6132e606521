/*
 * Decodes the server's result for a carpool reply, which is a single 16-bit error code; CreateMsg
 * returns the blank instance that doDecode fills.
 */
namespace PrideLor.Client.Network.Vehicle
{
    public class GameMsg_S2C_ReplyCarpoolVehicleRes : GameMsgBase
    {
        public ushort m_nErrorType;

        public GameMsg_S2C_ReplyCarpoolVehicleRes()
            : base(GameMsgType.MSG_S2C_ReplyCarpoolVehicleRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReplyCarpoolVehicleRes();
        }
    }
}
