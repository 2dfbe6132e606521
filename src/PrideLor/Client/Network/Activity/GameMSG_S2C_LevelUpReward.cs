namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The VIP level just reached, whose level-up reward the client shows.
    /// </summary>
    public class GameMSG_S2C_LevelUpReward : GameMsgBase
    {
        public ushort m_nVIPLevel;

        public GameMSG_S2C_LevelUpReward()
            : base(GameMsgType.MSG_S2C_LevelUpReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nVIPLevel = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_LevelUpReward();
        }
    }
}
