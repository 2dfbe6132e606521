namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks for a story by its type, and for a zone story its zone and stage.
    /// </summary>
    public class GameMsg_C2S_RequestLanternStory : GameMsgBase
    {
        public byte m_StoryType;
        public bool m_IsMainStage;
        public byte m_ZoneID;
        public byte m_StageID;

        public GameMsg_C2S_RequestLanternStory()
            : base(GameMsgType.MSG_C2S_RequestLanternStory)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_StoryType);
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneID);
            DataOut.PutByte(m_StageID);
            return true;
        }
    }
}
