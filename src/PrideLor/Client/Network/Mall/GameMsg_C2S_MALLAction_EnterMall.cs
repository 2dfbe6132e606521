namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Tells the server the player opened the mall, so that goods changes while it is open reach it.
    /// </summary>
    public class GameMsg_C2S_MALLAction_EnterMall : GameMsgBase
    {
        public GameMsg_C2S_MALLAction_EnterMall()
            : base(GameMsgType.MSG_C2S_MALLAction_EnterMall)
        {
        }
    }
}
