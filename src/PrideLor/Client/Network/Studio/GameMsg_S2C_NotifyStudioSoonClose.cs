/*
 * Decodes a one-byte notice type followed by a signed 4-byte time value. The type must be read
 * first, because both fields come from the same stream.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The studio closes soon; the time left is in seconds.
    /// </summary>
    public class GameMsg_S2C_NotifyStudioSoonClose : GameMsgBase
    {
        public byte m_NotifyType;
        public int m_Time;

        public GameMsg_S2C_NotifyStudioSoonClose() : base(GameMsgType.MSG_S2C_NotifyStudioSoonClose) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NotifyType = DataIn.GetByte();
            m_Time = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyStudioSoonClose();
        }
    }
}
