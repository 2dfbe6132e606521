/*
 * Holds the client-side state of one catwalk PK battle in static fields: the two dance groups, the
 * two players in the current round, the scoring settings, the round and announcer progress, and
 * the praise cooldown timestamps. InitCatWalkRuntimePK fills the group data and score settings
 * from the server's start message, then InitRoundInfo installs the two players and resets their
 * scores. SerializeFightScore receives each broadcast role score. It applies the score at once
 * through HandleRoleScore, or queues it until the MovePart setter advances far enough.
 * ReleaseCatWalkBattleData clears the per-battle player, queue and timing state.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkBattleData
    {
        /// <summary>
        /// 是否在pk倒计时时、是否处于等待中
        /// </summary>
        private static bool m_isInJoinWaitting = false;

        /// <summary>
        /// 是否回合数据都填充成功
        /// </summary>
        private static bool m_IsAllPlayerLoadFinish = false;

        /// <summary>
        /// 获得当前是否回合数据都填充成功 
        /// </summary>
        /// <returns></returns>
        public static bool IsAllPlayerLoadFinish
        {
            get { return m_IsAllPlayerLoadFinish; }
            set { m_IsAllPlayerLoadFinish = value ; }
        }

        public static bool IsInJoinWaitting
        {
            get { return m_isInJoinWaitting; }
            set { m_isInJoinWaitting = value; }
        }

        /// <summary>
        /// 基础分数
        /// </summary>
        private static uint m_nBaseScore;

        /// <summary>
        /// 点击一次获得的分数
        /// </summary>
        private static uint m_nClickScore;

        /// <summary>
        /// 每次连击的分数
        /// </summary>
        private static uint m_nComboScore;

        /// <summary>
        /// 获胜舞团战斗ID
        /// </summary>
        private static uint m_nWinDanceGroupID;

        /// <summary>
        /// 回合是否获胜舞团战斗ID
        /// </summary>
        private static uint m_nWinRoundDanceGroupID;

        /// <summary>
        /// 回合是否获胜舞团战斗ID
        /// </summary>
        public static uint WinRoundDanceGroupID
        {
            get
            {
                // Returns m_nWinGroupID, the same field that SetWinGroupID writes and HasResult
                // tests.
                return m_nWinGroupID;
            }
        }

        /// <summary>
        /// 当前局数(1= 第一回合, 2 = 第二回合, 3 = 第三回合)
        /// </summary>
        private static byte m_nCurrentRound;

        /// <summary>
        /// 我的回合
        /// </summary>
        private static byte m_nMyRound;

        /// <summary>
        /// 我的回合
        /// </summary>
        public static byte MyRound
        {
            get { return CatWalkBattleData.m_nMyRound; }
        }

        /// <summary>
        /// 基础分数
        /// </summary>
        public static uint BaseScore
        {
            get
            {
                return m_nBaseScore;
            }
        }

        /// <summary>
        /// 点击一次获得的分数
        /// </summary>
        public static uint ClickScore
        {
            get
            {
                return m_nClickScore;
            }
        }

        /// <summary>
        /// 每次连击的和
        /// </summary>
        public static uint ComboScore
        {
            get
            {
                return m_nComboScore;
            }
        }

        /// <summary>
        /// Holds a second count in the scale produced by CommonFunc.ConvertDateTimeToSecond. A
        /// value of 0 means no praise is recorded, so GetCurrentPraiseCD reports no cooldown.
        /// ReleaseCatWalkBattleData resets it to 0.
        /// </summary>
        public static uint LastPraiseTime
        {
            set;get;
        }

        /// <summary>
        /// Works the same way as LastPraiseTime, but feeds GetCurrentCallPraiseCD.
        /// </summary>
        public static uint LastCallPraiseTime
        {
            set;get;
        }

        /// <summary>
        /// 主持人播报到第几个伪动作
        /// </summary>
        private static byte m_nMovePart;

        /// <summary>
        /// 主持人播报到第几个伪动作
        /// </summary>
        public static byte MovePart
        {
            get { return m_nMovePart; }
            // Advancing the announcer's part also releases queued scores. Every queued score whose
            // m_nTimes is at or below the new part is applied and removed, so a score that arrived
            // early is counted once the announcer catches up.
            set
            {
                m_nMovePart = value;
                if (m_TempRoleScoreList != null)
                {
                    TShowRoleScore roleScore = null;
                    // Walks from the end so that RemoveAt does not shift entries that have not
                    // been visited yet. As a result, released scores are applied in reverse order
                    // of arrival.
                    for (int i = m_TempRoleScoreList.Count - 1; i >= 0; i--)
                    {
                        roleScore = m_TempRoleScoreList[i];
                        if(roleScore!=null && roleScore.m_nTimes<= m_nMovePart)
                        {
                            HandleRoleScore(roleScore);
                            m_TempRoleScoreList.RemoveAt(i);
                        }
                    }
                }
                
            }
        }
        /// <summary>
        /// 此局分数获胜舞团战斗ID
        /// </summary>
        private static uint m_nWinGroupID;

        /// <summary>
        /// 本回合是否加时
        /// </summary>
        private static bool m_isAddRound;

        /// <summary>
        /// 本回合是否加时
        /// </summary>
        public static bool IsAddRound
        {
            get { return m_isAddRound; }
            set { m_isAddRound = value; }
        }

        /// <summary>
        /// 左边舞者状态，玩家自己为默认
        /// </summary>
        private static CatWalkBattleGroupInfo m_LeftDanceGroupInfo;

        /// <summary>
        /// 右边舞者状态
        /// </summary>
        private static CatWalkBattleGroupInfo m_RightDanceGroupInfo;

        /// <summary>
        /// 左边玩家状态
        /// </summary>
        private static CatWalkBattlePlayerInfo m_LeftPlayerInfo;

        /// <summary>
        /// 右边玩家状态，玩家自己非默认
        /// </summary>
        private static CatWalkBattlePlayerInfo m_RightPlayerInfo;

        /// <summary>
        /// 当前pk已获胜
        /// </summary>
        public static bool HasResult
        {
            get
            {
                // A group ID of 0 means no winner. SetWinGroupID with a nonzero ID turns this on,
                // and ReleaseCatWalkBattleData turns it off again.
                return m_nWinGroupID != 0;
            }
        }

        /// <summary>
        /// 当前回合
        /// </summary>
        public static byte RoundCount
        {
            get
            {
                return m_nCurrentRound;
            }
            set
            {
                m_nCurrentRound = value;
            }
        }

        /// <summary>
        /// 左边玩家编号
        /// </summary>
        public static uint LeftPlayerID
        {
            get
            {
                // Before InitRoundInfo, or after ReleaseCatWalkBattleData, this logs an error and
                // returns 0 instead of throwing.
                if (m_LeftPlayerInfo == null)
                {
                    Debug.LogError("CatWalkBattleData LeftPlayerID, m_LeftPlayerInfo can not be null.");
                    return 0;
                }
                return m_LeftPlayerInfo.m_nRoleID;
            }
        }

        /// <summary>
        /// 右边玩家编号
        /// </summary>
        public static uint RightPlayerID
        {
            get
            {
                if (m_RightPlayerInfo == null)
                {
                    Debug.LogError("CatWalkBattleData RightPlayerID, m_RightPlayerInfo can not be null.");
                    return 0;
                }
                return m_RightPlayerInfo.m_nRoleID;
            }
        }

        /// <summary>
        /// 左边玩家信息
        /// </summary>
        public static CatWalkBattlePlayerInfo LeftPlayerInfo
        {
            get
            {
                // This getter and the three below it log an error and return null when the field
                // is unset, so callers receive null rather than an exception.
                if (m_LeftPlayerInfo == null)
                {
                    Debug.LogError("CatWalkBattleData LeftPlayerInfo, m_LeftPlayerInfo can not be null.");
                    return null;
                }
                return m_LeftPlayerInfo;
            }
        }

        /// <summary>
        /// 右边玩家信息
        /// </summary>
        public static CatWalkBattlePlayerInfo RightPlayerInfo
        {
            get
            {
                if (m_RightPlayerInfo == null)
                {
                    Debug.LogError("CatWalkBattleData RightPlayerInfo, m_RightPlayerInfo can not be null.");
                    return null;
                }
                return m_RightPlayerInfo;
            }
        }

        /// <summary>
        /// 左边舞团信息
        /// </summary>
        public static CatWalkBattleGroupInfo LeftDanceGroupInfo
        {
            get
            {
                if (m_LeftDanceGroupInfo == null)
                {
                    Debug.LogError("CatWalkBattleData LeftDanceGroupInfo, m_LeftDanceGroupInfo can not be null.");
                    return null;
                }
                return m_LeftDanceGroupInfo;
            }
        }

        /// <summary>
        /// 右边舞团信息
        /// </summary>
        public static CatWalkBattleGroupInfo RightDanceGroupInfo
        {
            get
            {
                if (m_RightDanceGroupInfo == null)
                {
                    Debug.LogError("CatWalkBattleData RightDanceGroupInfo, m_RightDanceGroupInfo can not be null.");
                    return null;
                }
                return m_RightDanceGroupInfo;
            }
        }

        /// <summary>
        /// 释放全部数据
        /// </summary>
        public static void ReleaseCatWalkBattleData()
        {
            // Only the round, winner, player infos, pending score queue and praise timestamps are
            // reset here. Group infos, score settings, MovePart, MyRound and the waiting and load
            // flags keep their values until the next init.
            m_nCurrentRound = 0;
            m_nWinGroupID = 0;
            m_LeftPlayerInfo = null;
            m_RightPlayerInfo = null;
            m_TempRoleScoreList = null;
            LastPraiseTime = 0;
            LastCallPraiseTime = 0;
        }

        //初始化舞团竞技
        public static void InitCatWalkRuntimePK(GameMsg_S2C_TShow_StartFighting gtMsg)
        {
            // Each call creates two new group info objects, so references taken from
            // LeftDanceGroupInfo or RightDanceGroupInfo before the call keep pointing at the old
            // data.
            m_nCurrentRound = gtMsg.m_nCurrentRound;
            //舞团
            uint pkDanceGroupIDA = gtMsg.m_nDanceGroupA;
            string pkDanceGroupNameA = gtMsg.m_strDanceGroupNameA;
            ushort pkDanceBageA = gtMsg.m_nGroupABadge;
            byte pkDanceRoundA = gtMsg.m_nGroupAWinCount;

            uint pkDanceGroupIDB = gtMsg.m_nDanceGroupB;
            string pkDanceGroupNameB = gtMsg.m_strDanceGroupNameB;
            ushort pkDanceBageB = gtMsg.m_nGroupBBadge;
            byte pkDanceRoundB = gtMsg.m_nGroupBWinCount;
            
            uint nBaseScore = gtMsg.m_nBaseScore;
            uint nClickScore = gtMsg.m_nClickScore;
            uint nComboScore = gtMsg.m_nComboScore;

            byte nMyRound = gtMsg.m_nMyRound;
            //左边是玩家自己舞团
            m_LeftDanceGroupInfo = new CatWalkBattleGroupInfo();
            m_RightDanceGroupInfo = new CatWalkBattleGroupInfo();

            CatWalkBattleGroupInfo leftDataGroupInfo = null;
            CatWalkBattleGroupInfo  rightDataGroupInfo = null;
            // The local "left" target always receives group A's data and the "right" target group
            // B's. Swapping which field each target points to puts the player's own group on
            // m_LeftDanceGroupInfo either way. For example, when the player's group is B, B's data
            // lands in m_LeftDanceGroupInfo.
            if (PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyGroupId == pkDanceGroupIDA)
            {
                leftDataGroupInfo = m_LeftDanceGroupInfo;
                rightDataGroupInfo = m_RightDanceGroupInfo;
            }
            else if (PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyGroupId == pkDanceGroupIDB)
            {
                leftDataGroupInfo = m_RightDanceGroupInfo;
                rightDataGroupInfo = m_LeftDanceGroupInfo;
            }

            leftDataGroupInfo.m_nID = pkDanceGroupIDA;
            leftDataGroupInfo.m_strName = pkDanceGroupNameA;
            leftDataGroupInfo.m_nBadge = pkDanceBageA;
            // The per-group win count from the message is stored as the group's current round
            // score.
            leftDataGroupInfo.m_nCurRoundScore = pkDanceRoundA;

            rightDataGroupInfo.m_nID = pkDanceGroupIDB;
            rightDataGroupInfo.m_strName = pkDanceGroupNameB;
            rightDataGroupInfo.m_nBadge = pkDanceBageB;
            rightDataGroupInfo.m_nCurRoundScore = pkDanceRoundB;

            // These values are read later: BaseScore by InitRoundInfo to seed both players, and
            // ClickScore and ComboScore by HandleRoleScore.
            m_nBaseScore = nBaseScore;
            m_nClickScore = nClickScore;
            m_nComboScore = nComboScore;
            m_nMyRound = nMyRound;
        }

        /// <summary>
        /// 初始化本局竞技
        /// </summary>
        public static void InitRoundInfo(byte curRound, CatWalkBattlePlayerInfo leftPlayer,CatWalkBattlePlayerInfo rightPlayer)
        {
            // The player objects are kept by reference, not copied, so the score changes made here
            // and in HandleRoleScore are visible to whoever passed them in. Both arguments must be
            // non-null, because they are dereferenced right away.
            m_nCurrentRound = curRound;
            //玩家自己
            m_LeftPlayerInfo = leftPlayer;
            //对手
            m_RightPlayerInfo = rightPlayer;

            // Both players start the round at the base score set by InitCatWalkRuntimePK. That
            // call must come first; otherwise the stored base score from an earlier battle, or 0,
            // is used.
            m_LeftPlayerInfo.m_nCurScore = m_nBaseScore;
            m_RightPlayerInfo.m_nCurScore = m_nBaseScore;

            m_LeftPlayerInfo.m_nPraiseScore = 0;
            m_RightPlayerInfo.m_nPraiseScore = 0;
        }

        //根据百分比计算表现等级
        public static int GetPoseLevel(byte nPercent)
        {
            // Maps a percentage to a level from 0 to 4 using fixed bands: 21–24 gives 4, 16–20
            // gives 3, 11–15 gives 2, and 6–10 gives 1. For example, 18 returns 3.
            if (nPercent <= 24 && nPercent >= 21)
            {
                return 4;
            }
            else if (nPercent <= 20 && nPercent >= 16)
            {
                return 3;
            }
            else if (nPercent <= 15 && nPercent >= 11)
            {
                return 2;
            }
            else if (nPercent <= 10 && nPercent >= 6)
            {
                return 1;
            }
            else
            {
                // Covers 0–5 and anything above 24. For example, 30 returns 0.
                return 0;
            }
        }


        /// <summary>
        /// 本轮战斗得胜
        /// </summary>
        /// <param name="nGroupID"></param>
        public static void SetWinGroupID( uint nGroupID)
        {
            // Passing 0 clears the result, because HasResult treats 0 as no winner.
            m_nWinGroupID = nGroupID;
        }

        /// <summary>
        /// 是当前该回合特定阶段
        /// </summary>
        /// <param name="round">回合数，从1开始</param>
        /// <param name="part">0 为表情1 pk确认 2 pk真正开始  3 pk中 4 pk结束</param>
        /// <returns></returns>
        public static bool IsCurrentRoundPart(byte round, byte part)
        {
            // Both the round and the announcer part must match exactly.
            return round == m_nCurrentRound && part == m_nMovePart;
        }

        /// <summary>
        /// 队列记录未前一部分信息
        /// </summary>
        static List<TShowRoleScore> m_TempRoleScoreList= null;
        /// <summary>
        /// 服务器广播过来得分记录
        /// </summary>
        /// <param name="round">当前回合</param>
        /// <param name="roleScore">角色的得分信息</param>
        internal static void SerializeFightScore(byte round, TShowRoleScore roleScore)
        {
            // Scores for any round other than the current one are dropped without a log.
            if (m_nCurrentRound == round)
            {
                if (roleScore != null)
                {
                    byte times = roleScore.m_nTimes;
                    // For example, with MovePart at 2, a score with m_nTimes 2 is applied now,
                    // while one with m_nTimes 3 waits in the queue until MovePart is set to 3 or
                    // higher.
                    if (times <= m_nMovePart)
                    {
                        HandleRoleScore(roleScore);
                    }
                    else
                    {
                        if (m_TempRoleScoreList == null)
                        {
                            // The queue is created on first use and set back to null by
                            // ReleaseCatWalkBattleData. The MovePart setter skips the release step
                            // while it is null.
                            m_TempRoleScoreList = new List<TShowRoleScore>();
                        }
                        m_TempRoleScoreList.Add(roleScore);
                    }
                }
                else
                {
                    Debug.LogWarning("CatWalkBattleData.SerializeFightScore roleScore can not be null");
                }
                
            }

        }

        /// <summary>
        /// 获取当前赞CD
        /// </summary>
        public static int GetCurrentPraiseCD()
        {
            int currentCD = 0;
            // A zero timestamp means no praise has been sent yet, so the cooldown is reported as
            // 0.
            if (LastPraiseTime != 0)
            {
                uint nowTime = CommonFunc.ConvertDateTimeToSecond(DateTime.Now);
                // The remaining cooldown is the configured CD minus the elapsed seconds. For
                // example, with a CD of 10, a last praise at 100 and now at 104, the elapsed time
                // is 4 and the result is 6.
                uint differenceTime = nowTime - LastPraiseTime;
                currentCD = CatWalkData.TShowPraiseData.m_nPraiseCD - (int)differenceTime;
                // Once more time than the CD has passed, the result is clamped to 0 instead of
                // going negative.
                if (currentCD < 0)
                {
                    currentCD = 0;
                }
            }
            
            return currentCD;
        }

        /// <summary>
        /// 获取当前大声欢呼CD
        /// </summary>
        public static int GetCurrentCallPraiseCD()
        {
            int currentCD = 0;
            // Mirrors GetCurrentPraiseCD, but uses LastCallPraiseTime and m_nCallPraiseCD.
            if (LastCallPraiseTime != 0)
            {
                uint nowTime = CommonFunc.ConvertDateTimeToSecond(DateTime.Now);
                uint differenceTime = nowTime - LastCallPraiseTime;
                currentCD =CatWalkData.TShowPraiseData.m_nCallPraiseCD - (int)differenceTime;
                if (currentCD < 0)
                {
                    currentCD = 0;
                }
            }
            return currentCD;
        }

        /// <summary>
        /// 是否在PK举行的房间里
        /// </summary>
        /// <returns></returns>

        public static bool IsInPKRoom()
        {
            // True only between InitRoundInfo and ReleaseCatWalkBattleData, when both player slots
            // are set.
            if (m_LeftPlayerInfo != null && m_RightPlayerInfo!= null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 处理角色得分并广播
        /// </summary>
        /// <param name="roleScore"></param>
        private static void HandleRoleScore(TShowRoleScore roleScore)
        {
            //加分
            CatWalkBattlePlayerInfo _PlayerInfo = null;
            // The role is matched against the left player first, then the right player. These
            // property reads log an error if no round has been initialized.
            if (roleScore.m_nRoleID == LeftPlayerInfo.m_nRoleID)
                _PlayerInfo = LeftPlayerInfo;
            else if (roleScore.m_nRoleID == RightPlayerInfo.m_nRoleID)
                _PlayerInfo = RightPlayerInfo;

            // A role ID that matches neither player changes no score, but the broadcast below
            // still happens.
            if (_PlayerInfo != null)
            {
                uint comboCount = 0;
                uint addScore = 0;
                List<byte> roundAction = roleScore.m_listRound;
                if (roundAction != null)
                {
                    // Each entry adds its value times ClickScore. Consecutive entries equal to 8
                    // also add a growing bonus of comboCount times ComboScore. For example, with
                    // ClickScore 10 and ComboScore 5, the list [8, 8, 3] adds 80+5, then 80+10,
                    // then 30, for 205 in total.
                    for (int i = 0; i < roundAction.Count; i++)
                    {
                        addScore += roundAction[i] * ClickScore;
                        if (roundAction[i] == 8)
                        {
                            comboCount++;
                            addScore += comboCount * ComboScore;
                        }
                        else
                        {
                            // Any entry other than 8 breaks the streak, so the next 8 starts the
                            // bonus again at 1 times ComboScore.
                            comboCount = 0;
                        }
                    }
                    _PlayerInfo.m_nCurScore += addScore;
                }
            }

            // The broadcast is sent for every handled score, whether or not a player matched or
            // the action list was present.
            PrideLor.Client.Common.Messengers.Messenger<TShowRoleScore>.Broadcast("CATWALK_PK_NOTIFY_ROLE_SCORE", roleScore);
        }
    }
}
