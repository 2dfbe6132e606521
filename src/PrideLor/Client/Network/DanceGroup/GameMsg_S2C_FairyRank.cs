/*
 * Rank reply: the rank type as an int, a ushort-counted list of rows each decoded by
 * FairyRankParam, then one trailing bool. The bool comes after the variable-length list, so it can
 * only be read once every row has been read.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 发送排行信息
    /// </summary>
    public class GameMsg_S2C_FairyRank : GameMsgBase
    {
        public int m_nType; //排行类型
        public List<FairyRankParam> m_RankList; //排行数据
        public bool m_IsFinishList; //列表读取是否已完毕
        
        public GameMsg_S2C_FairyRank()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_RANK)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nType = DataIn.GetInt();

            ushort nCount = DataIn.GetUShort();
            FairyRankParam rank = null;

            // A new list on each decode; a count of 0 gives an empty list.
            this.m_RankList = new List<FairyRankParam>();
            for (int i = 0; i < nCount; i++)
            {
                rank = new FairyRankParam();
                rank.doDecode(DataIn);
                this.m_RankList.Add(rank);
            }

            m_IsFinishList = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyRank();
        }
    }
}
