/*
 * Keeps the client's view of the catwalk event in static fields: season, period, title, clothing
 * type, sign-up results, the current stage and a countdown to the next stage, plus praise settings
 * and the saved outfit. InitCatWalkInfo and UpdateCatWalkStage take server stage data and start
 * the countdown through BeginTimeCountDown. UpdateCatWalk, called repeatedly, recomputes the
 * remaining time from the client clock. It broadcasts a wait event once when 20 seconds remain,
 * and at zero it requests fresh stage info from the server and stops until the next
 * UpdateCatWalkStage. ReleaseCatWalkData returns most fields to their defaults.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using UnityEngine;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkData
    {
        /// <summary>
        /// 服务器下一个阶段的时间
        /// </summary>
        private static long m_nNextStageTimeTicks;

        /// <summary>
        /// 获得当前本地时间
        /// </summary>
        public static long LocalTime
        {
            get
            {
                // Adds one second to the current time. Because this value is stored as the sync
                // point, the elapsed time measured in UpdateCatWalk runs one second short, so the
                // countdown reaches zero about a second later than the raw stage length.
                return DateTime.Now.Ticks + new TimeSpan(0, 0, 1).Ticks;
            }
        }

        public static long NextStageTimeTicks
        {
            get { return m_nNextStageTimeTicks; }
        }

        /// <summary>
        /// 同步时客户端的时间点
        /// </summary>
        private static long m_nClientTimeTicks;

        /// <summary>
        /// 当前客户端的时间
        /// </summary>
        public static long ClientTimeTicks
        {
            get { return m_nClientTimeTicks; }
        }

        /// <summary>
        /// 同步时服务器的时间点
        /// </summary>
        private static long m_nServerTimeTicks;

        public static long ServerTimeTicks
        {
            get { return m_nServerTimeTicks; }
        }

        //登录报名返回结果A
        private static uint m_nSignUpResA;

        //登录报名返回结果B
        private static uint m_nSignUpResB;

        //登录报名返回结果C
        private static uint m_nSignUpResC;

        //淘汰赛阶段
        private static CatWalkTimeStage m_CatWalkTimeStage;

        /// <summary>
        /// 波次自动进程表-当前进行到哪个阶段
        /// </summary>
        public static CatWalkTimeStage TimeStage
        {
            get
            {
                return m_CatWalkTimeStage;
            }
            set
            {
                m_CatWalkTimeStage = value;
            }
        }

        public static uint SignUpResA
        {
            get { return m_nSignUpResA; }
        }

        public static uint SignUpResB
        {
            get { return m_nSignUpResB; }
        }

        public static uint SignUpResC
        {
            get { return m_nSignUpResC; }
        }

        //淘汰赛季数
        private static short m_nSeason;
        public static short Season
        {
            get { return m_nSeason; }
        }

        //淘汰赛期数
        private static byte m_nPeriod;
        public static byte Period
        {
            get { return m_nPeriod; }
        }

        //淘汰赛信息
        private static string m_strTitle;
        public static string StrTitle
        {
            get { return m_strTitle; }
        }

        //淘汰赛衣服类型
        private static byte m_nClothAttr;
        public static byte ClothType
        {
            get { return m_nClothAttr; }
        }

        /// <summary>
        /// 已报名成功
        /// </summary>
        private static bool m_hasSignUp = false;
        public static bool HasSignUp
        {
            get { return m_hasSignUp; }
            set { m_hasSignUp = value; }
        }

        /// <summary>
        /// 是否处于比赛中
        /// </summary>
        private static bool m_isFighting = true;
        /// <summary>
        /// 是否处于比赛中
        /// </summary>
        public static bool IsFighting
        {
            get { return m_isFighting; }
            set { m_isFighting = value; }
        }

        /// <summary>
        /// 是否处于后台
        /// </summary>
        public static bool IsInBackStage
        {
            get
            {
                // Returns false unless the current scene is an IAmusementScene whose IsCatWalk is
                // true.
                bool isIn = false;
                var scene = CommonLogicData.CurrentSceneBehaviour.CurScene as IAmusementScene;
                if (scene != null)
                    isIn = scene.IsCatWalk;
                return isIn;
            }
        }

        /// <summary>
        /// 运行时间
        /// </summary>
        private static float m_nRunTime = 0;

        /// <summary>
        /// 阶段总时间
        /// </summary>
        private static float m_nStageTime = 0;

        /// <summary>
        /// 是否正在倒计时
        /// </summary>
        private static bool m_isRunCountDown = false;

        /// <summary>
        /// 是否需要发送等待阶段提示
        /// </summary>
        private static bool m_isNeedWaitMsg = false;

        /// <summary>
        /// PK阶段最大局数
        /// </summary>
        private static byte m_nMaxFightingNum;

        /// <summary>
        /// PK阶段最大局数
        /// </summary>
        public static byte MaxFightingNum
        {
            get { return m_nMaxFightingNum; }
        }

        //上一次保存服装组合
        private static Dictionary<ItemCloth_Type, uint> s_SavedClothGroup = null;

        public static Dictionary<ItemCloth_Type, uint> SavedClothGroup
        {
            get { return CatWalkData.s_SavedClothGroup; }
            internal set { CatWalkData.s_SavedClothGroup = value; }
        }

        private static TShowPraiseInfo m_TShowPraiseInfo =null;

        public static TShowPraiseInfo TShowPraiseData
        {
            get
            {
                // The getter never returns null; after ReleaseCatWalkData clears the field, the
                // next read creates a fresh default instance.
                if (m_TShowPraiseInfo == null)
                {
                    m_TShowPraiseInfo = new TShowPraiseInfo();
                }
                return m_TShowPraiseInfo;
            }
            internal set { m_TShowPraiseInfo = value; }
        }

        private static int m_nMaxLoadingTime = 0;
        public static int MaxLoadingTime
        {
            get { return m_nMaxLoadingTime; }
            internal set { m_nMaxLoadingTime = value; }
        }

        /// <summary>
        /// 将服务器的阶段转换成客户端的阶段
        /// </summary>
        /// <param name="eStage">服务器的阶段枚举</param>
        /// <param name="isFighting">对战是否开始的标志位</param>
        /// <returns>枚举</returns>
        public static CatWalkTimeStage ChangeServerStageToClientStage(ETShowStage eStage, bool isFighting)
        {
            // Converts a server stage to a client stage. The Fighting stage splits in two
            // depending on isFighting, and any unlisted value maps to None.
            switch (eStage)
            {
                //无状态  
                case ETShowStage.ETShowStage_None:
                    return CatWalkTimeStage.None;
                //报名阶段
                case ETShowStage.ETShowStage_SigningUp:
                    return CatWalkTimeStage.SigningUp;
                //后台准备阶段
                case ETShowStage.ETShowStage_Preparing:
                    return CatWalkTimeStage.BackstageNormal;
                //后台等待阶段
                case ETShowStage.ETShowStage_WaitingStart:
                    return CatWalkTimeStage.BackstageLock;
                //前台对战阶段
                case ETShowStage.ETShowStage_Fighting:
                    // During the server's fighting stage, only players whose match has begun are
                    // treated as PKing; the rest are placed in BackstagePhoto.
                    if (isFighting)
                    {
                        return CatWalkTimeStage.PKing;
                    }
                    else
                    {
                        return CatWalkTimeStage.BackstagePhoto;
                    }
                //斗舞结束阶段
                case ETShowStage.ETShowStage_End:
                    return CatWalkTimeStage.End;
                default:
                    return CatWalkTimeStage.None;
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public static void InitCatWalkInfo(uint nNextTimePos,uint nServerTime, short nSeasonID, byte nPeriod, CatWalkTimeStage eStage, string strTitle, byte nClothAttrType, uint nSignUpResA, uint nSignUpResB, uint nSignUpResC, bool isAlreadySignUp,byte nMaxFightingNum)
        {
            // The comparison must run before the fields are overwritten. A new season or period
            // discards the saved outfit. After ReleaseCatWalkData zeroes both fields, any nonzero
            // season or period clears it as well.
            if (m_nSeason != nSeasonID || m_nPeriod != nPeriod)
            {
                SavedClothGroup = null;
            }

            m_nSeason = nSeasonID;
            m_nPeriod = nPeriod;
            m_nClothAttr = nClothAttrType;
            m_strTitle = strTitle;

            m_nSignUpResA = nSignUpResA;
            m_nSignUpResB = nSignUpResB;
            m_nSignUpResC = nSignUpResC;

            m_hasSignUp = isAlreadySignUp;
            // This also restarts the countdown, using the server times passed in.
            UpdateCatWalkStage(eStage, nNextTimePos, nServerTime);
            m_nMaxFightingNum = nMaxFightingNum;
        }

        /// <summary>
        /// 收到状态切换时调用数据更新
        /// </summary>
        public static void UpdateCatWalkStage(CatWalkTimeStage nState, uint nTimePos, uint nServerTime)
        {
            m_CatWalkTimeStage = nState;
            // 为处理为负数--- nTimePos为秒数。转换成位ticks
            m_nNextStageTimeTicks = CommonFunc.ConvertSecondToDateTime(nTimePos).Ticks;
            // The client time is captured at the same moment as the server time, so UpdateCatWalk
            // can measure elapsed time locally instead of trusting the client clock to match the
            // server's.
            m_nClientTimeTicks = LocalTime;
            // The stage length is later computed as next-stage time minus this server time, so
            // both values come from the server's clock.
            m_nServerTimeTicks = CommonFunc.ConvertSecondToDateTime(nServerTime).Ticks;
            BeginTimeCountDown();
        }

        public static void ReleaseCatWalkData()
        {
            // SavedClothGroup and m_nMaxFightingNum are not reset here, and m_isFighting returns
            // to true, its declared default.
            m_nNextStageTimeTicks = 0;
            m_nClientTimeTicks = 0;
            m_nServerTimeTicks = 0;
            m_CatWalkTimeStage = CatWalkTimeStage.None;

            m_nSignUpResA = 0;
            m_nSignUpResB = 0;
            m_nSignUpResC = 0;

            m_strTitle = null;
            m_nSeason = 0;
            m_nPeriod = 0;
            m_nClothAttr = 0;

            m_hasSignUp = false;
            m_isFighting = true;
            m_nRunTime = 0;
            m_nStageTime = 0;
            m_isRunCountDown = false;
            m_isNeedWaitMsg = false;

            m_nMaxLoadingTime = 0;

            m_TShowPraiseInfo = null;
        }

        /// <summary>
        /// 开始倒计时
        /// </summary>
        private static void BeginTimeCountDown()
        {
            // With no active stage there is nothing to count down, so UpdateCatWalk stays idle.
            if (m_CatWalkTimeStage == CatWalkTimeStage.None)
            {
                m_isRunCountDown = false;
                return;
            }

            m_isRunCountDown = true;
            m_nRunTime = 0;
            // For example, a next-stage time 90 seconds after the server time gives a stage length
            // of 90 seconds.
            m_nStageTime = (float)new TimeSpan(m_nNextStageTimeTicks - m_nServerTimeTicks).TotalSeconds;
            // Re-arms the one-time 20-second warning for the new stage. If the stage is already
            // shorter than 20 seconds, the warning fires on the first UpdateCatWalk call.
            m_isNeedWaitMsg = true;
        }

        /// <summary>
        /// 更新运行时间
        /// </summary>
        public static void UpdateCatWalk()
        {
            // Does nothing until BeginTimeCountDown has armed the countdown, and again after the
            // countdown has reached zero.
            if (!m_isRunCountDown) return;

            // Remaining time equals stage length minus client time elapsed since the sync. For
            // example, with a 90-second stage and 10.5 real seconds passed, elapsed counts as 9.5
            // because of LocalTime's extra second, leaving 80.5.
            m_nRunTime = m_nStageTime - (float)new TimeSpan(DateTime.Now.Ticks - m_nClientTimeTicks).TotalSeconds;

            // 倒计时20秒时广播等待阶段切换的事件
            if (m_isNeedWaitMsg && m_nRunTime <= 20.0f)
            {
                // Clearing the flag right after broadcasting keeps this event to once per stage.
                Messenger.Broadcast("CATWALK_WAIT_TIMESTAGE");
                m_isNeedWaitMsg = false;
            }

            //运行时间结束
            if (m_nRunTime <= 0)
            {
                //发送切换状态协议
                GameMsg_C2S_TShow_GetStageInfo msg = new GameMsg_C2S_TShow_GetStageInfo();
                // The request is sent, and the loading wait is started on the stage-data reply
                // that is expected to drive the next UpdateCatWalkStage.
                NetworkMgr.SendMsg(msg);
                Loading.MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_TShow_StageData);
                // Stopping here prevents a new request on every later call while the reply is
                // pending.
                m_isRunCountDown = false;
            }
        }
    }
}
