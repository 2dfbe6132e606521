namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The result of renaming the dance group (0: done; 7: the item is missing) and the new name.
    /// </summary>
    public class GameMsg_S2C_RequestChangeDanceGroupNameResult : GameMsgBase
    {
        public byte m_nResult;
        public string m_strNewName = string.Empty;
        public float m_nCdTime;

        public GameMsg_S2C_RequestChangeDanceGroupNameResult()
            : base(GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            m_strNewName = DataIn.GetPerfixString();
            m_nCdTime = DataIn.GetFloat();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChangeDanceGroupNameResult();
        }
    }
}
