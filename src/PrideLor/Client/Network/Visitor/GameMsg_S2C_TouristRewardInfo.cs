/*
 * Decodes the tourist reward preview, which has the claim result's layout without the leading
 * result byte: a 16-bit item count, the items, then m_Money and m_BindMB as 32-bit ints.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Visitor
{
    public class GameMsg_S2C_TouristRewardInfo : GameMsgBase
    {
        public List<RewardItemElem> m_Rewards = new List<RewardItemElem>();
        public int m_Money;
        public int m_BindMB;

        public GameMsg_S2C_TouristRewardInfo()
            : base(GameMsgType.MSG_S2C_TouristRewardInfoSuc)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // With a null buffer nothing is read and the method still reports success, so the
            // empty list and zero amounts remain.
            if (DataIn != null)
            {
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    RewardItemElem tmpRewardItem = new RewardItemElem();
                    tmpRewardItem.doDecode(DataIn);
                    m_Rewards.Add(tmpRewardItem);
                }

                m_Money = DataIn.GetInt();
                m_BindMB = DataIn.GetInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TouristRewardInfo();
        }
    }
}
