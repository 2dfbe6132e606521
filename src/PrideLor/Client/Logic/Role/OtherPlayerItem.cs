/*
 * Reads another player's shown data from the network buffer, then the suit color effects, marking
 * each listed color of each suit as fully progressed.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// 其他玩家角色展示类
    /// </summary>
    public class OtherPlayerItem : PlayerItem
    {
        #region Overrides
        public override void SerializeItem(NetReadBuffer DataIn)
        {
            base.SerializeItem(DataIn);
            // After the base data come a ushort suit count, then per suit a ushort id and a ushort
            // color count, followed by that many single-byte color types.
            ushort num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                uint suitId = DataIn.GetUShort();
                ushort count = DataIn.GetUShort();
                for(int j = 0; j < count; j++)
                {
                    ClothEffectSevenColorType colorType = (ClothEffectSevenColorType)DataIn.GetByte();
                    UpdateSevenColorProgress(suitId, colorType);
                }
            }
        }
        #endregion
        #region Public functions
        /// <summary>
        /// 更新套装效果七色进度
        /// </summary>
        /// <param name="suitId"></param>
        /// <param name="colorType"></param>
        public void UpdateSevenColorProgress(uint suitId, ClothEffectSevenColorType colorType)
        {
            // For a suit already in the list, the color is set to 100 through the indexer, adding
            // or overwriting that entry; otherwise a new progress record holding just that color
            // is appended.
            ClothEffectSevenColorProgress SevenColorProgressInfo = GetClothEffectSevenColorProgress(suitId);
            if (SevenColorProgressInfo != null)
                SevenColorProgressInfo.mDicColorProcess[colorType] = 100;
            else
            {
                ClothEffectSevenColorProgress SevenColorProgress = new ClothEffectSevenColorProgress();
                SevenColorProgress.m_SuitId = suitId;
                SevenColorProgress.mDicColorProcess.Add(colorType, 100);
                m_ListSevenColorInfo.Add(SevenColorProgress);
            }
        }
        #endregion
    }
}
