namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The UC VIP level whose reward was taken, an int as UCVIPData keys it.
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardSuc : GameMsgBase
    {
        public int mLevel;

        public GameMsg_S2C_GetUCVIPRewardSuc()
            : base(GameMsgType.MSG_S2C_GainUCVIPRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mLevel = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardSuc();
        }
    }
}
