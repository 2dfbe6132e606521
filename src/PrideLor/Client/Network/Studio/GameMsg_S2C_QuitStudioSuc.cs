namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// We left the studio: role id 0 by our own choice, else the id of the host who kicked us.
    /// </summary>
    public class GameMsg_S2C_QuitStudioSuc : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_S2C_QuitStudioSuc() : base(GameMsgType.MSG_S2C_QuitStudioSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitStudioSuc();
        }
    }
}
