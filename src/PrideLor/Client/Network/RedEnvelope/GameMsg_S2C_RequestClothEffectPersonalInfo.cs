namespace PrideLor.Client.Network.RedEnvelope
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_RequestClothEffectPersonalInfo : GameMsgBase
    {
        public GameMsg_S2C_RequestClothEffectPersonalInfo()
            : base(GameMsgType.MSG_S2C_RequestClothEffectPersonalInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestClothEffectPersonalInfo();
        }
    }
}
