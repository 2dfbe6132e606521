/*
 * Keeps one team's player entries on a scoreboard, both as a map from player slot to element and
 * as a list ordered by rank. UpdatePlayerPos pulls a player's score from RoomData and moves that
 * element ahead of lower scores. UpdateMark sums the team total, and RefreshPos puts elements at
 * stored title positions starting from a head offset. AddTitlePosArray must be called before
 * RefreshPos.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Room;


/// <summary>
/// CTeamMatchMarkBoard 组队积分板
/// </summary>
public class CTeamMatchMarkBoard
{
    Dictionary<int, CMatchMarkElem> mDancerMark = new Dictionary<int, CMatchMarkElem>();   // 表演者的得分索引 
    List<CMatchMarkElem> m_RankDancer = new List<CMatchMarkElem>();             // 表演者排位
    Vector3[] m_RankTitle = null;           // 表演者位置

    public uint mTeamMark = 0;         // 队伍分数
    public int m_Pos = 0;              // 板上索引

    public CTeamMatchMarkBoard(int pos)
    {
        m_Pos = pos;
    }

    public uint Mark
    {
        get
        {
            return mTeamMark;
        }
    }
    public int TeamCount
    {
        get
        {
            return mDancerMark.Count;
        }
    }
    public int Pos
    {
        get
        {
            return m_Pos;
        }
    }

    public void UpdatePos(int pos)
    {
        m_Pos = pos;
    }

    /// <summary>
    /// 增加表演者积分信息
    /// </summary>
    public void AddMatchMarkElem(int playerPos, int rankPos, CMatchMarkElem markElem)
    {
        // Dictionary.Add throws on a duplicate playerPos. The element is appended at the end, and
        // UpdatePlayerPos indexes the list with the element's Pos, so Pos must equal its list
        // index.
        mDancerMark.Add(playerPos, markElem);
        m_RankDancer.Add(markElem);
    }

    public void AddTitlePosArray(Transform[] rankTitle)
    {
        int tempCount = rankTitle.Length;
        m_RankTitle = new Vector3[tempCount];
        for (int i = 0; i < tempCount; i++)
        {
            // World positions are copied once, so later movement of the title transforms is not
            // followed.
            m_RankTitle[i] = rankTitle[i].position;
        }
    }

    /// <summary>
    /// 更新总得分
    /// </summary>
    public void UpdateMark()
    {
        // The total is rebuilt from scratch as a sum of every element's Mark.
        mTeamMark = 0;
        for (int i = 0; i < m_RankDancer.Count; i++)
        {
            mTeamMark += m_RankDancer[i].Mark;
        }
    }

    /// <summary>
    /// 更新表演者在积分板的位置
    /// </summary>
    public void UpdatePlayerPos(int playerPos)
    {
        // The player is looked up before the containment check, but its MarkInfo is read only for
        // a known slot.
        RoomPlayer player = RoomData.GetPlayerInfoByPos(PrideLor.Client.Common.RoleRoomType.Dancer, playerPos);
        if (mDancerMark.ContainsKey(playerPos) && mDancerMark[playerPos] != null)
        {
        	int index = mDancerMark[playerPos].Pos;
        	m_RankDancer[index].UpdateMark(player.MarkInfo.Mark);     // 更新得分
        	// 高分在前，低分在后
	        for (int i = 0; i < index; i++)
	        {
	            if (m_RankDancer[i].Mark < m_RankDancer[index].Mark)
	            {
	                // 交换位置
	                for (int j = index; j > i; j--)
	                {
	                    int tempJ = j - 1;
	                    m_RankDancer[j] = m_RankDancer[tempJ];
	                    m_RankDancer[j].UpdatePos(j);
	                }
	                m_RankDancer[i] = mDancerMark[playerPos];
	                m_RankDancer[i].UpdatePos(i);
	                break;
	            }
	        }
        }
    }

    public void RefreshPos(int headPos)
    {
        int len = m_RankDancer.Count;
        for (int i = 0; i < len; i++)
        {
            int index = i + headPos;
            // m_RankTitle must have at least headPos plus the element count entries.
            m_RankDancer[i].transform.position = m_RankTitle[index];
        }
    }
}
