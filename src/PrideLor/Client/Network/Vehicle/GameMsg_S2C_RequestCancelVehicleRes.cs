/*
 * Decodes the result of a cancel-vehicle request as one byte, unlike the carpool reply result,
 * which is 16-bit. The codes listed beside the field give its meanings.
 */
namespace PrideLor.Client.Network.Vehicle
{
    public class GameMsg_S2C_RequestCancelVehicleRes : GameMsgBase
    {
        public byte m_nErrorType;//【0成功，1背包空间不足】

        public GameMsg_S2C_RequestCancelVehicleRes()
            : base(GameMsgType.MSG_S2C_RequestCancelVehicleRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCancelVehicleRes();
        }
    }
}
