/*
 * Decodes the backdrop index as one byte, the entire payload this class reads. Each message gets
 * its own instance from CreateMsg.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The host changed the backdrop.
    /// </summary>
    public class GameMsg_S2C_NotifyChangeCurtain : GameMsgBase
    {
        public byte m_CurtainIndex;

        public GameMsg_S2C_NotifyChangeCurtain() : base(GameMsgType.MSG_S2C_NotifyChangeCurtain) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurtainIndex = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyChangeCurtain();
        }
    }
}
