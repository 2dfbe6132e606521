/*
 * Reply to an exchange. doDecode reads an error byte and then the uint index, and CreateMsg
 * returns a new instance typed as GameMsgBase.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 服务器返回兑换商店结果
    /// </summary>
    public class GameMsg_S2C_DanceGroupShopExchangeResult : GameMsgBase
    {
        public byte m_nErrorType;
        public uint m_nIndex;
        public GameMsg_S2C_DanceGroupShopExchangeResult()
            : base(GameMsgType.MSG_S2C_DanceGroupShopExchangeResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The error byte comes first; reading these in another order would misplace the index.
            m_nErrorType = DataIn.GetByte();
            m_nIndex = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupShopExchangeResult();
        }
    }
}
