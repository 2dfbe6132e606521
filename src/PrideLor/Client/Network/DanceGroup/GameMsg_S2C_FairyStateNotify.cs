/*
 * State notice whose length depends on its first byte: the level byte and the uint max score
 * follow only when the state equals FairyState.Start.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 状态通知
    /// </summary>
    public class GameMsg_S2C_FairyStateNotify : GameMsgBase
    {
        public byte m_nState; //1, 开始关卡 0, 未开始
        public byte m_nCurLevel;
        public uint m_nCurLevelMaxScore;

        public GameMsg_S2C_FairyStateNotify()
            : base(GameMsgType.MSG_S2C_FAIRYLandStateNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nState = DataIn.GetByte();
            // For any other state both reads are skipped, and the two fields keep their previous
            // values, which are zero on a new instance.
            if (this.m_nState == (byte)FairyState.Start)
            {
                this.m_nCurLevel = DataIn.GetByte();
                this.m_nCurLevelMaxScore = DataIn.GetUInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyStateNotify();
        }
    }
}
