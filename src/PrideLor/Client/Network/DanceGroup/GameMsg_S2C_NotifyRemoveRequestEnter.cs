namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Tells that an application to the dance group was withdrawn, by its role.
    /// </summary>
    public class GameMsg_S2C_NotifyRemoveRequestEnter : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_S2C_NotifyRemoveRequestEnter()
            : base(GameMsgType.MSG_S2C_NotifyRemoveRequestEnter)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyRemoveRequestEnter();
        }
    }
}
