/*
 * Decodes the result of a use-vehicle request as a single error byte read once by doDecode, and
 * CreateMsg returns the blank instance to fill; the value meanings are listed beside the field.
 */
namespace PrideLor.Client.Network.Vehicle
{
    public class GameMsg_S2C_RequestUseVehicleRes : GameMsgBase
    {
        public byte m_nErrorType;//0成功，1背包空间不足，2只可在在世界使用,3结婚中,4不能换乘

        public GameMsg_S2C_RequestUseVehicleRes()
            : base(GameMsgType.MSG_S2C_RequestUseVehicleRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUseVehicleRes();
        }
    }
}
