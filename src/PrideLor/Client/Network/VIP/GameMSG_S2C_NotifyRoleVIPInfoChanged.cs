/*
 * Decodes the server's notice that a role's VIP state changed: CreateMsg makes an empty message
 * with its type, then doDecode fills in the role ID, the VIP flag and the VIP level.
 */
namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// A role's VIP state and level changed.
    /// </summary>
    public class GameMSG_S2C_NotifyRoleVIPInfoChanged : GameMsgBase
    {
        public uint m_nRoleID;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;

        public GameMSG_S2C_NotifyRoleVIPInfoChanged()
            : base(GameMsgType.MSG_S2C_NotifyRoleVIPInfoChangedNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The fields are read one after another, so this order is the wire layout.
            m_nRoleID = DataIn.GetUInt();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_NotifyRoleVIPInfoChanged();
        }
    }
}
