/*
 * Stands for the server's reply to a VIP purchase request; CreateMsg builds it with its type, and
 * it adds no decode of its own.
 */
namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_RequestBuyVipRes : GameMsgBase
    {
        public byte m_nErrorType;
        public string m_strErrorTips;

        public GameMsg_S2C_RequestBuyVipRes()
            : base(GameMsgType.MSG_S2C_RequestBuyVipRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyVipRes();
        }
    }
}
