/*
 * Notice holding a single ushort count, so its value runs from 0 to 65535. doDecode reads it and
 * returns true, and CreateMsg builds a new instance.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 服务器发送挑战次数通知
    /// </summary>
    public class GameMsg_S2C_FairyChanllegeNotify : GameMsgBase
    {
        public ushort m_nChanllegeCount;

        public GameMsg_S2C_FairyChanllegeNotify()
            : base(GameMsgType.MSG_S2C_FAIRYLandChanllegeTimesNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nChanllegeCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyChanllegeNotify();
        }
    }
}
