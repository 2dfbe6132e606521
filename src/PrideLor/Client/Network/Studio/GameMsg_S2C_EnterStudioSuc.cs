/*
 * Decodes the whole studio by handing the buffer to StudioMsgInfo.doDecode, which reads every
 * field it needs. The info object exists from construction onward.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// We entered a studio; it carries the whole studio.
    /// </summary>
    public class GameMsg_S2C_EnterStudioSuc : GameMsgBase
    {
        public StudioMsgInfo m_StudioMsgInfo = new StudioMsgInfo();

        public GameMsg_S2C_EnterStudioSuc() : base(GameMsgType.MSG_S2C_EnterStudioSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StudioMsgInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterStudioSuc();
        }
    }
}
