/*
 * Decodes the stage settlement payload: five integer header fields, then a ushort-counted list of
 * per-player score records, each decoded by FairyScoreParam from the same buffer. Every read moves
 * the buffer forward, so the order of the reads here is the wire order.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 精灵乐园舞台结算信息
    /// </summary>
    public class FairyDanceResult
    {
        public int m_nLevelCurScore; //当前关卡累计分数
        public int m_nLevelMaxScore; //关卡最高分数
        public int m_nStorageFrom;  //转跃点从
        public int m_nStorageTo; //转跃点到
        public int m_nCountBuff;

        public List<FairyScoreParam> m_ScoreList; //玩家积分列表

        /// <summary>
        /// Builds a new m_ScoreList on each call, so decoding again replaces the list rather than
        /// adding to it. A count of 0 leaves an empty list, never null.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            FairyScoreParam score = null;

            this.m_nLevelCurScore = DataIn.GetInt();
            this.m_nLevelMaxScore = DataIn.GetInt();
            this.m_nStorageFrom = DataIn.GetInt();
            this.m_nStorageTo = DataIn.GetInt();
            this.m_nCountBuff = DataIn.GetInt();

            this.m_ScoreList = new List<FairyScoreParam>();

            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                score = new FairyScoreParam();
                score.doDecode(DataIn);
                this.m_ScoreList.Add(score);
            }

        }
    }

    public class FairyScoreParam
    {
        public uint m_nRoleId;
        public int m_nScore;
        public int m_nVipBuff;
        public int m_nGrade;
        
        /// <summary>
        /// Reads role id, score, VIP buff and grade in that order; reading them in another order
        /// would shift every later record in the list.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            this.m_nRoleId = DataIn.GetUInt();
            this.m_nScore = DataIn.GetInt();
            this.m_nVipBuff = DataIn.GetInt();
            this.m_nGrade = DataIn.GetInt();
        }
    }
}
