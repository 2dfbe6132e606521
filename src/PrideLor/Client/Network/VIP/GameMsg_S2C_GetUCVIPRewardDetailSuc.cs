using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The rewards of a UC VIP level (the level and the lower level as ints, as UCVIPData keys
    /// them, then a ushort count of items).
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardDetailSuc : GameMsgBase
    {
        public int mLevel;
        public int lowLevel;
        public List<RewardItemElem> rewardItems = new List<RewardItemElem>();

        public GameMsg_S2C_GetUCVIPRewardDetailSuc()
            : base(GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mLevel = DataIn.GetInt();
            lowLevel = DataIn.GetInt();
            rewardItems.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                rewardItems.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardDetailSuc();
        }
    }
}
