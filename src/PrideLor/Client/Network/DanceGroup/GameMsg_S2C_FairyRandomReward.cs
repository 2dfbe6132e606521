/*
 * Random level reward. doDecode builds a new RewardItemAndMoney in m_Reward2 and fills it with
 * doDecode_ItemOrMoney, the item-or-money form of that decoder.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 服务器发送关卡随机奖励
    /// </summary>
    public class GameMsg_S2C_FairyRandomReward : GameMsgBase
    {
        /// <summary>
        /// 奖励数据
        /// </summary>
        public RewardItemOrMoney m_Reward;

        public RewardItemAndMoney m_Reward2;
        
        public GameMsg_S2C_FairyRandomReward()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_END_RANDOMREWARD)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new object for each decode, so a result kept from an earlier decode is not
            // changed.
            m_Reward2 = new RewardItemAndMoney();
            m_Reward2.doDecode_ItemOrMoney(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyRandomReward();
        }
    }
}
