namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Takes the medal of a met condition: int condition id, byte scene (the player's style).
    /// </summary>
    public class GameMsg_C2S_Medal_GetConditionReward : GameMsgBase
    {
        public int m_nConditionID;
        public byte m_nSceneID;

        public GameMsg_C2S_Medal_GetConditionReward()
            : base(GameMsgType.MSG_C2S_MEDAL_CONDITION_REWARD)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nConditionID);
            DataOut.PutByte(m_nSceneID);
            return true;
        }
    }
}
