/*
 * Notice of the cleared level: a byte level id, so ids run from 0 to 255, then a uint total score.
 * CreateMsg returns a new instance.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 服务器发送当前的通关关卡通知
    /// </summary>
    public class GameMsg_S2C_FairyCurLevelNotify : GameMsgBase
    {
        public byte m_nLevelId;
        public uint m_nTotalScore;

        public GameMsg_S2C_FairyCurLevelNotify()
            : base(GameMsgType.MSG_S2C_FAIRYLandCurrentChapterNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The level id comes before the score, and each decode overwrites both.
            this.m_nLevelId = DataIn.GetByte();
            this.m_nTotalScore = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyCurLevelNotify();
        }
    }
}
