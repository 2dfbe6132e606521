/*
 * Decodes a failed story request as a single byte naming the story type.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The story type whose request failed.
    /// </summary>
    public class GameMsg_S2C_RequestLanternStoryFail : GameMsgBase
    {
        public byte m_StoryType;

        public GameMsg_S2C_RequestLanternStoryFail()
            : base(GameMsgType.MSG_S2C_RequestLanternStoryFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The byte is stored in m_StoryType as sent; this class does not interpret the value
            // itself.
            m_StoryType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestLanternStoryFail();
        }
    }
}
