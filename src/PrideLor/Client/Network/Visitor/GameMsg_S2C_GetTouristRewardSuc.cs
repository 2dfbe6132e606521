/*
 * Decodes the outcome of claiming a tourist reward: a result byte, a 16-bit item count and that
 * many reward items, then the two 32-bit amounts m_Money and m_BindMB.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Visitor
{
    public class GameMsg_S2C_GetTouristRewardSuc : GameMsgBase
    {
        public byte m_ResultType; //1为抽奖成功，2为背包已满，3为没有奖品可领
        public List<RewardItemElem> m_Rewards = new List<RewardItemElem>();
        public int m_Money;
        public int m_BindMB;

        public GameMsg_S2C_GetTouristRewardSuc()
            : base(GameMsgType.MSG_S2C_GetTouristRewardSuc)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer skips all reads yet still returns true, leaving the result at 0, the
            // list empty and both amounts at 0.
            if (DataIn != null)
            {
                m_ResultType = DataIn.GetByte();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    RewardItemElem tmpRewardItem = new RewardItemElem();
                    tmpRewardItem.doDecode(DataIn);
                    // Items are appended, so the list holds exactly count entries only when
                    // decoding into a fresh instance from CreateMsg.
                    m_Rewards.Add(tmpRewardItem);
                }

                m_Money = DataIn.GetInt();
                m_BindMB = DataIn.GetInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetTouristRewardSuc();
        }
    }
}
