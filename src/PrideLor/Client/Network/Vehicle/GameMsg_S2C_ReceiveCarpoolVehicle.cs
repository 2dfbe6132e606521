
/*
 * Decodes the server's carpool invitation by reading the vehicle ID, inviter ID, inviter name and
 * scene ID in that fixed order, and CreateMsg supplies the empty instance to fill. Reordering the
 * reads would misalign every later field.
 */
namespace PrideLor.Client.Network.Vehicle
{
    public class GameMsg_S2C_ReceiveCarpoolVehicle : GameMsgBase
    {
        public uint m_nVehicleID;
        public uint m_nInviterID;
        public string m_strInviterName = string.Empty;
        public ushort m_nSceneID = 0;

        public GameMsg_S2C_ReceiveCarpoolVehicle()
            : base(GameMsgType.MSG_S2C_ReceiveCarpoolVehicle)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nVehicleID = DataIn.GetUInt();
            m_nInviterID = DataIn.GetUInt();
            m_strInviterName = DataIn.GetPerfixString();
            m_nSceneID = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReceiveCarpoolVehicle();
        }
    }
}
