/*
 * Settlement message. doDecode creates a new FairyDanceResult on every call and passes it the
 * buffer, so the layout of the whole body lives in FairyDanceResult.doDecode.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 服务器发送舞台结算信息
    /// </summary>
    public class GameMsg_S2C_FairyDanceFinish : GameMsgBase
    {
        public FairyDanceResult m_DanceResult;

        public GameMsg_S2C_FairyDanceFinish()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_END_DANCE_INFO)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_DanceResult = new FairyDanceResult();
            this.m_DanceResult.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyDanceFinish();
        }
    }
}
