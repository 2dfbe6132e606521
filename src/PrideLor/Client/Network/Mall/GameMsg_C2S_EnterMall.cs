namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Tells the server the player entered the mall, the first time in a session (its answer is GameMsg_S2C_EnterMallRes).
    /// </summary>
    public class GameMsg_C2S_EnterMall : GameMsgBase
    {
        public GameMsg_C2S_EnterMall()
            : base(GameMsgType.MSG_C2S_MALL_EnterMall)
        {
        }
    }
}
