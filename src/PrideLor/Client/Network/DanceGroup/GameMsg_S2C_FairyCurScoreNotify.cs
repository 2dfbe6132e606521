/*
 * Notice carrying one uint accumulated score, which doDecode reads. CreateMsg returns a new
 * instance typed as GameMsgBase.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 服务器发送当前的累计分数通知
    /// </summary>
    public class GameMsg_S2C_FairyCurScoreNotify : GameMsgBase
    {
        public uint m_nCurScore;

        public GameMsg_S2C_FairyCurScoreNotify()
            : base(GameMsgType.MSG_S2C_FAIRYLandChapterScoreNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nCurScore = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyCurScoreNotify();
        }
    }
}
