/*
 * Holds the client-side state of the lantern mode in static fields: base info, crystals, star
 * rewards, zones and stages, story lines, stage results, puzzle pieces, friend help, friend
 * energy, sweeps and the progress of three guided tutorials. Reply messages are copied in by the
 * Serialize and Set methods, and UI code reads the fields or calls the lookup helpers, which
 * search the stored lists linearly and log an error for null entries. Both stage-end handlers pass
 * through SetLanternEndData, which updates the current zone's stage list, piece counts, zone
 * activation and best records in place. Guide progress is saved per big step (lobby, mall, single)
 * and moved one small step at a time; the Max value marks a guide as done. Clear methods reset the
 * state one group at a time.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

namespace PrideLor.Client.Logic.Lantern
{
    /// <summary>
    /// 保存玩法灯神的基础信息.
    /// </summary>
    public class LanternData
    {
        #region 构造函数

        #endregion
        #region 变量

        #region 基础数据

        /// <summary>
        /// 玩家的世界排名.
        /// </summary>
        public static ushort m_MyRank = 0;

        /// <summary>
        /// 玩家的最佳区域.
        /// </summary>
        public static byte m_MyBestZone = 0;

        /// <summary>
        /// 玩家的最佳关卡.
        /// </summary>
        public static byte m_MyBestStage = 0;

        /// <summary>
        /// 台词. 玩家到达最佳区域才显示.
        /// </summary>
        public static string m_MyBestZoneName = string.Empty;

        /// <summary>
        /// 台词. 玩家到达最佳关卡才显示.
        /// </summary>
        public static string m_MyBestStageName = string.Empty;

        /// <summary>
        /// 当前灯花数目.
        /// </summary>
        public static ushort m_StarCount = 0;

        /// <summary>
        /// 灯花数目奖励.
        /// </summary>
        public static List<LanternStarRewardInfo> m_StarRewardList = new List<LanternStarRewardInfo>();

        /// <summary>
        /// 灯尘名称.
        /// </summary>
        public static string m_StarDustName = string.Empty;

        /// <summary>
        /// 灯尘图片名.
        /// </summary>
        public static string m_StarDustPicName = string.Empty;

        /// <summary>
        /// 升级灯花所需灯尘数目.
        /// </summary>
        public static ushort m_StarDustDemanded = 0;

        /// <summary>
        /// 当前灯尘数目.
        /// </summary>
        public static int m_StarDustCount = 0;

        /// <summary>
        /// 灯尘升级描述.
        /// </summary>
        public static bool m_StarDustStroy = false;

        /// <summary>
        /// 是否显示灯尘引导.
        /// </summary>
        public static bool m_StarDustGuide = false;

        /// <summary>
        /// 当前水晶数目.
        /// </summary>
        public static ushort m_CurCrystalCount = 0;

        /// <summary>
        /// 当前水晶上限.
        /// </summary>
        public static ushort m_MaxCrystalCount = 0;

        /// <summary>
        /// 1点水晶的恢复时间. 0表示不计时.
        /// </summary>
        public static float m_CrystalCountdown = 0.0f;

        /// <summary>
        /// 可以交易水晶的类型.
        /// </summary>
        public static List<LanternCrystalTradeInfo> m_CrystalTradeList = new List<LanternCrystalTradeInfo>();

        /// <summary>
        /// vip最大可交易数.
        /// </summary>
        public static uint m_CrystalTradeVipMaxCount = 0;

        /// <summary>
        /// 当前已经交易了的数.
        /// </summary>
        public static uint m_CrystalTradeVipCurCount = 0;

        /// <summary>
        /// 交易水晶花费的货币类型.
        /// </summary>
        public static byte m_CrystallTradeMoneyType = 0;

        /// <summary>
        /// 喊人可以使用的嗨点道具
        /// </summary>
        public static List<uint> m_StageHelpPropList = new List<uint>();

        /// <summary>
        /// 帮助信息标题.
        /// </summary>
        public static string m_strHelpTitle = string.Empty;

        /// <summary>
        /// 帮助信息内容.
        /// </summary>
        public static string m_strHelpContent = string.Empty;

        /// <summary>
        /// 是否选择了主线剧情.
        /// </summary>
        public static bool m_IsChooseMainPlot = false;

        /// <summary>
        /// 是否选择了主题剧情.
        /// </summary>
        public static bool m_IsChooseThemedPlot = false;

        /// <summary>
        /// 选择的区域.
        /// </summary>
        public static byte m_ChoosedZone = 0;

        /// <summary>
        /// 选择的关卡.
        /// </summary>
        public static byte m_ChoosedStage = 0;

        /// <summary>
        /// 选择关卡结束时候，如果购买激活了下一关，则此处为下一关序号.
        /// </summary>
        public static byte m_NewActivedStage = 0;

        /// <summary>
        /// 当前区域信息.
        /// </summary>
        public static LanternInstanceZoneCompleteInfo m_CurZoneInfo = null;

        /// <summary>
        /// 当前选择的关卡信息.
        /// </summary>
        public static LanternZoneStageCompleteInfo m_CurStageInfo = null;

        /// <summary>
        /// 是否有新开放的主线剧情
        /// </summary>
        public static bool m_HasNewMainStage = false;

        /// <summary>
        /// 是否有新开放的主题剧情
        /// </summary>
        public static bool m_HasNewThemedStage = false;

        /// <summary>
        /// 剩余几次喊人
        /// </summary>
        public static ushort m_FriendHelpChance = 0;

        /// <summary>
        /// 非法好友ID列表
        /// </summary>
        public static List<uint> m_ListInvalidFriendID = new List<uint>();

        /// <summary>
        /// 碎片列表
        /// </summary>
        public static List<LanternPieceInfo> m_ListPiece = new List<LanternPieceInfo>();

        /// <summary>
        /// 碎片拼图名称
        /// </summary>
        public static List<LanternPictureInfo> m_ListTotlePicName = new List<LanternPictureInfo>();

        /// <summary>
        /// 碎片拼图_主线名称
        /// </summary>
        public static List<LanternPictureInfo> m_ListMainStagePicName = new List<LanternPictureInfo>();

        /// <summary>
        /// 碎片拼图_主题名称
        /// </summary>
        public static List<LanternPictureInfo> m_ListThemedStagePicName = new List<LanternPictureInfo>();

        /// <summary>
        /// 区域列表.
        /// </summary>
        public static List<LanternInstanceZoneBriefInfo> m_InstanceZoneList = new List<LanternInstanceZoneBriefInfo>();

        /// <summary>
        /// 每个好友一次给的能量
        /// </summary>
        public static uint m_nOnceGetVitNum = 0;

        /// <summary>
        /// 每天领取能量上限
        /// </summary>
        public static uint m_nDailyMaxGetVitNum = 0;

        /// <summary>
        /// 已经领取了的能量
        /// </summary>
        public static uint m_nGetVitNum = 0;

        /// <summary>
        /// 重置时间
        /// </summary>
        public static uint m_nGiveGetVitResetTime = 0;
        /// <summary>
		/// 好友能量数据，
		/// </summary>
		public static Dictionary<uint, LanternVitFriendInfo> m_VitFriendMap = new Dictionary<uint, LanternVitFriendInfo>();
        /// <summary>
        /// 已经赠送能量的ID列表
        /// </summary>
        public static List<uint> m_SendIdList = new List<uint>();
        /// <summary>
        /// 可领取能量的ID列表
        /// </summary>
        public static List<uint> m_AcceptIdList = new List<uint>();
        /// <summary>
        /// 未赠送为能量的好友个数
        /// </summary>
        public static uint m_SendIdCount = 0;

        /// <summary>
        /// 开关开启与否
        /// </summary>
        public static bool m_SweepSwitch = false;
        /// <summary>
        /// 门票Id(可买，可不买)
        /// </summary>
        public static uint m_SweepTicketId = 0U;

        /// <summary>
        /// 门票的个数
        /// </summary>
        public static ushort m_SweepTicketCount = 0;
        /// <summary>
        /// 是否显示过味道值提示
        /// </summary>  
        public static bool m_bAlredyShowTips = false;
        /// <summary>
        /// 当前次数的资源类型
        /// </summary>
        public static byte m_nCurMoneyType = 0;
        /// <summary>
        /// 当前次数的资源消耗
        /// </summary>
        public static uint m_nCurMoneyCount = 0;
        /// <summary>
        /// 下次次数的资源类型
        /// </summary>
        public static byte m_nNextMoneyType = 0;
        /// <summary>
        /// 下次次数的资源消耗
        /// </summary>
        public static uint m_nNextMoneyCount = 0;
        /// <summary>
        /// 免费连扫10次刷新时间
        /// </summary>
        public static uint m_nFreeTenTimeReset = 0;
        /// <summary>
        /// 免费连扫次数
        /// </summary>
        public static ushort m_nFreeTenTimeCount = 0;
        /// <summary>
        /// 标准连扫倍数
        /// </summary>
        public static ushort m_nTenTimeCount = 0;
        /// <summary>
        /// 连扫10次?
        /// </summary>
        public static bool m_IsTenTimes = false;

        #endregion

        #region 关卡结算数据.

        /// <summary>
        /// 是否成功.
        /// </summary>
        public static bool m_IsSuc = false;

        /// <summary>
        /// 获得的灯花.
        /// </summary>
        public static byte m_Star = 0;

        /// <summary>
        /// 增加的经验值.
        /// </summary>
        public static uint m_Exp = 0;

        /// <summary>
        /// 玩家成绩.
        /// </summary>
        public static List<LanternStageEndInfo> m_PlayerScore = new List<LanternStageEndInfo>();

        /// <summary>
        /// NPC成绩.
        /// </summary>
        public static List<uint> m_NpcScore = new List<uint>();

        /// <summary>
        /// 目标达成情况.
        /// </summary>
        public static List<LanternTargetInfo> m_TargetInfo = new List<LanternTargetInfo>();

        /// <summary>
        /// 参与额外奖励. 在目标达成奖励之后给.只有成功才有.
        /// </summary>
        public static List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        /// <summary>
        /// 碎片奖励.
        /// </summary>
        public static List<LanternPieceRewardInfo> m_PieceRewardList = new List<LanternPieceRewardInfo>();

        /// <summary>
        /// 金币奖励.
        /// </summary>
        public static int m_Money = 0;

        /// <summary>
        /// 是否有结尾剧情.
        /// </summary>
        public static bool m_HasEndStroy = false;

        /// <summary>
        /// 连扫十次
        /// </summary>
        public static List<LanternEndMultiTarget> m_MultiTarget = new List<LanternEndMultiTarget>();

        #endregion

        #region 剧情.

        /// <summary>
        /// 当前剧情的npc列表.
        /// </summary>
        public static List<byte> m_StroyNpcList = new List<byte>();

        /// <summary>
        /// 当前剧情台词.
        /// </summary>
        public static List<LanternStroyInfo> m_StroyLineList = new List<LanternStroyInfo>();

        #endregion
        /// <summary>
        /// 显示对话界面的参数.
        /// </summary>
        public static LanternZoneWndParam m_TempParam = null;

        #region 引导
        /// <summary>
        /// 表示灯神引导中
        /// </summary>
        public static readonly string LANTERNGUIDEPREFIX = "LanternGuide_";

        /// <summary>
        /// 当前固定灯神引导小步骤
        /// </summary>
        private static LanternGuideSmallStep m_CurLanternGuideSmallStep = LanternGuideSmallStep.None;

        /// <summary>
        /// 准备进行的灯神单机引导
        /// </summary>
        private static LanternGuideSmallStep s_LobbyGuideStep = LanternGuideSmallStep.None;

        /// <summary>
        /// 准备进行的商城引导
        /// </summary>
        private static LanternGuideSmallStep s_MallGuideStep = LanternGuideSmallStep.None;

        /// <summary>
        /// 准备进行的单机引导
        /// </summary>
        private static LanternGuideSmallStep s_SingleGuideStep = LanternGuideSmallStep.None;

        /// <summary>
        /// 当前灯神引导大步骤
        /// </summary>
        private static ELanternGuideBigStep s_CurLanternBigGuideStep = ELanternGuideBigStep.None;

        #endregion
        #endregion
        #region 属性

        /// <summary>
        /// Exposes the small guide step now running; only the guide methods below change it, and
        /// SerializeGuide, StopReguide and a finished guide all leave it at None.
        /// </summary>
        public static LanternGuideSmallStep CurentGuideSmallStep
        {
            get
            {
                return m_CurLanternGuideSmallStep;
            }
        }

        public static int AlertCount
        {
            get
            {
                int count = 0;
                // Counts friends whose energy can be collected, but only while today's collected
                // total is under the daily cap; with 20 of 20 collected the result is 0 even if
                // m_AcceptIdList holds five ids.
                if (m_nGetVitNum < m_nDailyMaxGetVitNum && m_AcceptIdList != null)
                {
                    count = m_AcceptIdList.Count;
                }
                return count;
            }
        }

        public static uint RemainVipTradeCount
        {
            get
            {
                // The check comes before the subtraction because both counts are uint: current 2
                // and max 5 give 3, and any current count at or over the max yields 0 instead of a
                // wrapped value.
                if (m_CrystalTradeVipCurCount < m_CrystalTradeVipMaxCount)
                {
                    return m_CrystalTradeVipMaxCount - m_CrystalTradeVipCurCount;
                }
                else return 0;
            }
        }

        public static string CryStalWeight
        {
            get
            {
                // Formats current over maximum crystals, so 12 and 50 give "12/50".
                return string.Format("{0}/{1}", m_CurCrystalCount, m_MaxCrystalCount);
            }
        }
        /// <summary>
        /// set标记，连扫10次
        /// </summary>
        public static bool IsTenTimes
        {
            set
            {
                m_IsTenTimes = value;
            }
            get
            {
                return m_IsTenTimes;
            }
        }
        #endregion
        /// <summary>
        /// Stores the four friend-energy numbers in one call; SerializeLanternData fills the same
        /// fields, so whichever runs last wins, and AlertCount compares getVit against maxVit.
        /// </summary>
        public static void SetLanternVitInfo(uint perVit, uint maxVit, uint getVit, uint resetTime)
        {
            m_nOnceGetVitNum = perVit;
            m_nDailyMaxGetVitNum = maxVit;
            m_nGetVitNum = getVit;
            m_nGiveGetVitResetTime = resetTime;
        }

        /// <summary>
        /// Stores the cost of the current and the next ten-times run plus the free-run reset time;
        /// ClearLanternData zeroes the four cost fields but leaves the reset time.
        /// </summary>
        public static void SetLanternTenTimeInfo(byte curType, uint curCount, byte nextType, uint nextCount, uint resetTime)
        {
            m_nCurMoneyType = curType;
            m_nCurMoneyCount = curCount;
            m_nNextMoneyType = nextType;
            m_nNextMoneyCount = nextCount;
            m_nFreeTenTimeReset = resetTime;
        }
        /// <summary>
        /// 存储初始化的灯神数据.
        /// </summary>
        public static void SerializeLanternData(GameMsg_S2C_GetLanternBaseInfoResult msg)
        {
            // Copies the base-info reply field by field; each list field is pointed at the list
            // the message returns instead of refilling the list held before. Rank and best records
            // are not part of this reply.
            m_StarCount = msg.m_StarCount;                     // 灯花.
            m_StarRewardList = msg.m_StarRewardList;           // 灯花奖励列表.
            m_StarDustName = msg.m_StarDustName;               // 灯尘名.
            m_StarDustPicName = msg.m_StarDustPicName;         // 灯尘图片名.
            m_StarDustDemanded = msg.m_StarDustDemanded;       // 灯花升级需求.
            m_StarDustCount = msg.m_StarDustCount;             // 灯尘数目.
            m_StarDustStroy = msg.m_StarDustStroy;             // 灯尘说明.
            // Set to true on every base-info load whatever the message holds, and back to false
            // only by ClearLanternData.
            m_StarDustGuide = true;
            m_CurCrystalCount = msg.m_CurCrystalCount;         // 当前水晶.
            m_MaxCrystalCount = msg.m_MaxCrystalCount;         // 最大水晶.
            m_CrystalCountdown = msg.m_CrystalCountdown;       // 倒计时.
            
            m_StageHelpPropList = msg.m_StageHelpPropList;     // 喊人道具

            m_strHelpTitle = msg.m_strHelpTitle;               // 帮助信息标题.
            m_strHelpContent = msg.m_strHelpContent;           // 帮助信息内容.

            m_HasNewMainStage = msg.m_bHasNewMainStage;        // 主线
            m_HasNewThemedStage = msg.m_bHasNewThemedStage;    // 主题
            
            m_FriendHelpChance = msg.m_nFriendHelpChance;      // 每天喊人次数
            // Friends in this list are refused by CheckFriendCanInvited until the next base-info
            // load or ClearLanternData; RefreshFriendInviteInfo only adds to it.
            m_ListInvalidFriendID = msg.m_ListInvalidFriendID; // 被喊过的好友

            m_ListPiece = msg.m_ListPiece;                     // 碎片列表
            m_ListTotlePicName = msg.m_ListTotlePicName;       // 拼图名称

            // These four values can also come through SetLanternVitInfo.
            m_nOnceGetVitNum = msg.m_nOnceGetVitNum;           // 赠送能量
            m_nDailyMaxGetVitNum = msg.m_nDailyMaxGetVitNum;   // 每天领取能量
            m_nGetVitNum = msg.m_nGetVitNum;                   // 已经领取能量
            m_nGiveGetVitResetTime = msg.m_nGiveGetVitResetTime;//0点刷新

            // The same three values SerializeSweepInfo sets on its own.
            m_SweepSwitch = msg.m_SweepSwitch;                //开关是否开启
            m_SweepTicketId = msg.m_SweepTicketId;            //门票Id
            m_SweepTicketCount = msg.m_SweepTicketCount;      //门票个数
        }

        /// <summary>
        /// 存储买水晶信息.
        /// </summary>
        public static void SerializeVipBuyCrystalInfo(GameMsg_S2C_GetVipBuyCrystalInfoResult msg)
        {
            // The list held now is emptied before the field is pointed at the reply's list; the
            // two VIP counts then feed RemainVipTradeCount.
            ClearLanternCrystalInfo();

            m_CrystalTradeList = msg.m_CrystalTradeList;                    // 可以交易的类型.
            m_CrystalTradeVipMaxCount = msg.m_CrystalTradeVipMaxCount;      // vip最大可交易数.
            m_CrystalTradeVipCurCount = msg.m_CrystalTradeVipCurCount;      // 当前已经交易了的数.
            m_CrystallTradeMoneyType = msg.m_MoneyType;                     // 交易水晶花费的货币类型.
        }

        /// <summary>
        /// 存储结算数据. 多人.
        /// </summary>
        /// <param name="msg"></param>
        public static void SetMutliStageEndData(GameMsg_S2C_LanternStageMultiEnd msg)
        {
            // A null message is ignored and leaves the previous result data as it was.
            if (msg != null)
            {
                var info = msg.lanternEndData;
                // The multi-run targets are stored only here; the single-stage handler leaves them
                // untouched.
                m_MultiTarget = msg.m_MultiTarget; //连扫10次信息设置
                // m_IsSuc must be written before SetLanternEndData runs, since that method reads
                // it to decide whether stars, opened stages and best records change.
                m_IsSuc = msg.m_IsWin;
                SetLanternEndData(info);
            }
        }

        /// <summary>
        /// 存储结算数据. 单机.
        /// </summary>
        /// <param name="msg"></param>
        public static void SerializeStageEndData(GameMsg_S2C_LanternStageEnd msg)
        {
            // Besides the shared result, this path stores player and NPC scores, target results
            // and money, which the multi-player path leaves as they were.
            if (msg != null)
            {
                // Success is stored first because SetLanternEndData branches on m_IsSuc.
                m_IsSuc = msg.m_IsSuc;                          // 是否成功.
                m_PlayerScore = msg.m_PlayerScore;              // 玩家成绩.
                m_NpcScore = msg.m_NpcScore;                    // NPC成绩.
                m_TargetInfo = msg.m_TargetInfo;                // 关卡难度描述.
                m_Money = msg.m_Money;                          // 金币.
                SetLanternEndData(msg.lanternEndData);
            }
        }

        /// <summary>
        /// 清除灯神相关数据.
        /// </summary>
        public static void ClearLanternData()
        {
            // SetLanternEndData only ever raises the best zone and stage, so this method or
            // RefreshMyLanternRank is needed to lower them.
            m_MyRank = 0;
            m_MyBestZone = 0;
            m_MyBestStage = 0;
            m_MyBestZoneName = string.Empty;
            m_MyBestStageName = string.Empty;

            m_StarCount = 0;
            m_StarRewardList.Clear();
            m_StarDustName = string.Empty;
            m_StarDustPicName = string.Empty;
            m_StarDustDemanded = 0;
            m_StarDustCount = 0;
            m_StarDustStroy = false;
            m_StarDustGuide = false;
            m_CurCrystalCount = 0;
            m_MaxCrystalCount = 0;
            m_CrystalCountdown = 0.0f;
            m_StageHelpPropList.Clear();

            m_IsChooseMainPlot = false;
            m_IsChooseThemedPlot = false;
            m_ChoosedZone = 0;
            m_ChoosedStage = 0;
            m_NewActivedStage = 0;
            m_CurZoneInfo = null;
            m_CurStageInfo = null;

            m_strHelpTitle = string.Empty;
            m_strHelpContent = string.Empty;

            // Story and stage-result data are cleared through their own helpers, which can also be
            // called alone between stages.
            ClearLanternStoryData();
            ClearLanternStageEndData();

            m_HasNewMainStage = false;
            m_HasNewThemedStage = false;
            m_FriendHelpChance = 0;
            m_ListInvalidFriendID.Clear();

            m_ListPiece.Clear();
            m_ListTotlePicName.Clear();
            m_ListMainStagePicName.Clear();
            m_ListThemedStagePicName.Clear();

            m_InstanceZoneList.Clear();

            // Friend-energy data, the crystal trade list and VIP counts, sweep values, ten-times
            // counts and the free reset time are not touched here; ClearLanternVitData and
            // ClearLanternCrystalInfo cover the first two groups.
            m_bAlredyShowTips = false;
            m_nCurMoneyType = 0;
            m_nCurMoneyCount = 0;
            m_nNextMoneyType = 0;
            m_nNextMoneyCount = 0;

            m_MultiTarget.Clear();

            //===重置引导
            m_CurLanternGuideSmallStep = LanternGuideSmallStep.None;
            // All saved guide steps go back to None rather than Max, so IsLanternGuiding reports
            // true until SerializeGuide sets real values.
            s_LobbyGuideStep = LanternGuideSmallStep.None;
            s_MallGuideStep = LanternGuideSmallStep.None;
            s_SingleGuideStep = LanternGuideSmallStep.None;
            s_CurLanternBigGuideStep = ELanternGuideBigStep.None;
        }

        /// <summary>
        /// 清除灯神购买水晶列表信息.
        /// </summary>
        public static void ClearLanternCrystalInfo()
        {
            // Empties the list object the field points at now; SerializeVipBuyCrystalInfo calls
            // this before taking a new list.
            m_CrystalTradeList.Clear();
        }

        /// <summary>
        /// 清除灯神剧情信息.
        /// </summary>
        public static void ClearLanternStoryData()
        {
            // Empties the NPC ids and the lines of the current story in place.
            m_StroyNpcList.Clear();
            m_StroyLineList.Clear();
        }

        /// <summary>
        /// 清除结算数据.
        /// </summary>
        public static void ClearLanternStageEndData()
        {
            // Resets the per-stage result; m_Exp and m_MultiTarget keep their values, the latter
            // being cleared by ClearLanternData.
            m_IsSuc = false;
            m_Star = 0;
            m_PlayerScore.Clear();
            m_NpcScore.Clear();
            m_TargetInfo.Clear();
            m_RewardList.Clear();
            m_PieceRewardList.Clear();
            m_Money = 0;
            m_HasEndStroy = false;

        }


        /// <summary>
        /// 清除送体力.
        /// </summary>
        public static void ClearLanternVitData()
        {
            // Resets friend energy state before InitFriendList rebuilds it; m_SendIdCount must be
            // zeroed here because InitFriendList only adds to it.
            m_VitFriendMap.Clear();
            m_SendIdList.Clear();
            m_AcceptIdList.Clear();
            m_SendIdCount = 0;
        }

        /// <summary>
        /// 刷新玩家本身的排名.
        /// </summary>
        public static void RefreshMyLanternRank(ushort rank, byte bestZone, byte bestStage)
        {
            // Overwrites rank and best records directly, so unlike SetLanternEndData it can also
            // lower them.
            m_MyRank = rank;
            m_MyBestZone = bestZone;
            m_MyBestStage = bestStage;
        }

        #region 灯神引导相关
        /// <summary>
        /// Turns the furthest finished guide step into a starting small step for each of the three
        /// guides. For example, if finishStep is at or past MallExchange and the role has no record
        /// of the mall guide, the mall guide is reported finished and saved as Max; if finishStep
        /// is before it, the mall guide starts at MallIntro.
        /// </summary>
        public static void SerializeGuide(LanternGuideStep finishStep)
        {
            s_LobbyGuideStep = GetNewLanternGuide(finishStep, LanternGuideStep.MultiIntro, LanternGuideSmallStep.LobbyIntro, GuideType.LanternLobbyGuide);
            s_MallGuideStep = GetNewLanternGuide(finishStep, LanternGuideStep.MallExchange, LanternGuideSmallStep.MallIntro, GuideType.LanternMallGuide);
            s_SingleGuideStep = GetNewLanternGuide(finishStep, LanternGuideStep.SingleFinish, LanternGuideSmallStep.SingleIntro, GuideType.LanternSingleGuide);
            // No small step is active after this; SetGuide has to be called to load one.
            m_CurLanternGuideSmallStep = LanternGuideSmallStep.None;
        }

        //  引导完成；
        private static void SendFinishGuide(GuideType guideType)
        {
            // Only notifies the server; callers set the matching saved step to Max themselves.
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestGuideFinish
            {
                mGuideType = (uint)guideType
            });
        }

        /// <summary>
        /// Chooses a guide's starting small step: None without a main player, Max when the role
        /// already records the guide as finished, Max plus a finish request when finishStep has
        /// reached matchStep in enum order, and targetStep otherwise.
        /// </summary>
        private static LanternGuideSmallStep GetNewLanternGuide(LanternGuideStep finishStep, LanternGuideStep matchStep, LanternGuideSmallStep targetStep, GuideType guideType)
        {
            var retVal = LanternGuideSmallStep.None;

            // Without a main player the result stays None, which IsLanternGuiding still treats as
            // guiding.
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                if (player.RoleAttr.HasFinishGuide(guideType))
                {
                    retVal = LanternGuideSmallStep.Max;
                }
                else if (finishStep >= matchStep)
                {
                    // The server is told here because the local record lacks the guide although
                    // the player is already past its match step.
                    SendFinishGuide(guideType);

                    retVal = LanternGuideSmallStep.Max;
                }
                else
                {
                    retVal = targetStep;
                }
            }

            return retVal;
        }

        /// <summary>
        /// 当确认对方已经进行过该步骤了，则往下进行。如果进行了新的操作步骤，需要在这里添加响应
        /// </summary>
        /// <param name="step"></param>
        private static void FinishGuideStep(LanternGuideSmallStep step)
        {
            // Broadcasts a quest event for four steps that close a quest action; any other step
            // broadcasts nothing.
            if (step == LanternGuideSmallStep.CreateRoomFinished)
            {
                Messenger<uint>.Broadcast("QuestFunction", (uint)MyQuestHandler.LanternClickRoom, MessengerMode.DONT_REQUIRE_LISTENER);
            }
            else if (step == LanternGuideSmallStep.MultiIntro4)
            {
                Messenger<uint>.Broadcast("QuestFunction", (uint)MyQuestHandler.LanternMultiIntroFinished, MessengerMode.DONT_REQUIRE_LISTENER);
            }
            else if (step == LanternGuideSmallStep.MallGuideEnd)
            {
                Messenger<uint>.Broadcast("QuestFunction", (uint)MyQuestHandler.LanternExchangeIntroFinished, MessengerMode.DONT_REQUIRE_LISTENER);
            }
            else if (step == LanternGuideSmallStep.SingleLanternRoom)
            {
                Messenger<uint>.Broadcast("QuestFunction", (uint)MyQuestHandler.LanternClickSingleRoom, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
        /// <summary>
        /// 进入下一步骤
        /// </summary>
        public static bool Go2NextGuide()
        {
            // Returns true only when the guide moved on to a further small step; false means the
            // step just left was the last of its guide.
            bool bMoveSucceed = false;
            // The quest event for the step being left fires before the step changes, including on
            // the three final steps.
            FinishGuideStep(m_CurLanternGuideSmallStep);
            // MultiIntro4, MallGuideEnd and SingleLanternRoom end the lobby, mall and single
            // guides; leaving one reports the guide done, saves Max so HasFinishedTargetGuide
            // returns true, and clears the current step.
            if (m_CurLanternGuideSmallStep == LanternGuideSmallStep.MultiIntro4)
            {
                SendFinishGuide(GuideType.LanternLobbyGuide);
                s_LobbyGuideStep = LanternGuideSmallStep.Max;
                m_CurLanternGuideSmallStep = LanternGuideSmallStep.None;
            }
            else if (m_CurLanternGuideSmallStep == LanternGuideSmallStep.MallGuideEnd)
            {
                SendFinishGuide(GuideType.LanternMallGuide);
                s_MallGuideStep = LanternGuideSmallStep.Max;
                m_CurLanternGuideSmallStep = LanternGuideSmallStep.None;
            }
            else if (m_CurLanternGuideSmallStep == LanternGuideSmallStep.SingleLanternRoom)
            {
                SendFinishGuide(GuideType.LanternSingleGuide);
                s_SingleGuideStep = LanternGuideSmallStep.Max;
                m_CurLanternGuideSmallStep = LanternGuideSmallStep.None;
            }
            else
            {
                // Moves on by adding one to the underlying byte, so each guide's small steps must
                // be consecutive enum values; a step valued 5 becomes 6.
                m_CurLanternGuideSmallStep = (LanternGuideSmallStep)((byte)m_CurLanternGuideSmallStep + 1);

                // Progress is saved into the guide chosen by the last SetGuide, so a later
                // SetGuide on that big step resumes here; with no big step set nothing is saved.
                switch (s_CurLanternBigGuideStep)
                {
                    case ELanternGuideBigStep.Lobby:
                        s_LobbyGuideStep = m_CurLanternGuideSmallStep;
                        break;
                    case ELanternGuideBigStep.Mall:
                        s_MallGuideStep = m_CurLanternGuideSmallStep;
                        break;
                    case ELanternGuideBigStep.Single:
                        s_SingleGuideStep = m_CurLanternGuideSmallStep;
                        break;
                }

                bMoveSucceed = true;
            }

            return bMoveSucceed;
        }
        /// <summary>
        /// 进入上一步骤（当下层动作没完成时使用）
        /// </summary>
        public static void Go2PrevGuide()
        {
            // Steps back one byte value without touching the saved per-guide step, which stays one
            // ahead until the next Go2NextGuide writes the same value again.
            m_CurLanternGuideSmallStep = (LanternGuideSmallStep)((byte)m_CurLanternGuideSmallStep - 1);
        }
        /// <summary>
        /// 启动相关的引导
        /// </summary>
        /// <param name="bigStep"></param>
        public static void SetGuide(ELanternGuideBigStep bigStep)
        {
            // Remembers the active big guide so Go2NextGuide knows where to save progress, then
            // loads that guide's saved small step as the current one; a guide saved as Max loads
            // Max.
            s_CurLanternBigGuideStep = bigStep;
            switch (bigStep)
            {
                case ELanternGuideBigStep.Lobby:
                    m_CurLanternGuideSmallStep = s_LobbyGuideStep;
                    break;
                case ELanternGuideBigStep.Mall:
                    // Compares underlying byte values: a mall guide left strictly after
                    // ChangeMoveForward and before the step just ahead of MallGuideEnd restarts at
                    // MallIntro, while earlier steps and the last two resume unchanged.
                    if ((byte)s_MallGuideStep > (byte)LanternGuideSmallStep.ChangeMoveForward
                        && (byte)s_MallGuideStep < (byte)LanternGuideSmallStep.MallGuideEnd - 1)
                    {
                        s_MallGuideStep = LanternGuideSmallStep.MallIntro;  // 在镜头没有切换时则直接跳转到某个位置则没必要
                    }
                    m_CurLanternGuideSmallStep = s_MallGuideStep;
                    break;
                case ELanternGuideBigStep.Single:
                    m_CurLanternGuideSmallStep = s_SingleGuideStep;
                    break;
            }
        }

        public static bool HasFinishedTargetGuide(ELanternGuideBigStep bigStep)
        {
            // Starts as true, so None or any big step not listed counts as finished.
            bool hasFinished = true;
            switch (bigStep)
            {
                case ELanternGuideBigStep.Lobby:
                    // A guide counts as done only at Max or a higher value.
                    hasFinished = s_LobbyGuideStep >= LanternGuideSmallStep.Max;
                    break;
                case ELanternGuideBigStep.Mall:
                    hasFinished = s_MallGuideStep >= LanternGuideSmallStep.Max;
                    break;
                case ELanternGuideBigStep.Single:
                    hasFinished = s_SingleGuideStep >= LanternGuideSmallStep.Max;
                    break;
            }

            return hasFinished;
        }
        /// <summary>
        /// 重新开始引导（弹提示、后台设置等都会需要用到）
        /// </summary>
        /// <param name="bigStep"></param>
        public static void StartReguide(ELanternGuideBigStep bigStep)
        {
            // Resetting before SetGuide matters because SetGuide copies the saved step; this way
            // the guide restarts at its intro step even when it was saved as Max.
            ResetSmallGuideStep(bigStep);
            SetGuide(bigStep);
        }

        /// <summary>
        /// Only the saved step changes; the current step is left for SetGuide to load.
        /// </summary>
        private static void ResetSmallGuideStep(ELanternGuideBigStep bigStep)
        {
            switch (bigStep)
            {
                case ELanternGuideBigStep.Lobby:
                    s_LobbyGuideStep = LanternGuideSmallStep.LobbyIntro;
                    break;
                case ELanternGuideBigStep.Mall:
                    s_MallGuideStep = LanternGuideSmallStep.MallIntro;
                    break;
                case ELanternGuideBigStep.Single:
                    s_SingleGuideStep = LanternGuideSmallStep.SingleIntro;
                    break;
            }
        }

        /// <summary>
        /// 针对指定的引导取消引导状态
        /// </summary>
        /// <param name="bigStep"></param>
        public static void StopReguide(ELanternGuideBigStep bigStep)
        {
            // Marks the chosen guide done locally without sending a finish request, then clears
            // the active big and small steps whichever guide was named.
            switch (bigStep)
            {
                case ELanternGuideBigStep.Lobby:
                    s_LobbyGuideStep = LanternGuideSmallStep.Max;
                    break;
                case ELanternGuideBigStep.Mall:
                    s_MallGuideStep = LanternGuideSmallStep.Max;
                    break;
                case ELanternGuideBigStep.Single:
                    s_SingleGuideStep = LanternGuideSmallStep.Max;
                    break;
            }

            s_CurLanternBigGuideStep = ELanternGuideBigStep.None;
            m_CurLanternGuideSmallStep = LanternGuideSmallStep.None;
        }
        #endregion

        /// <summary>
        /// Maps a stage number onto a cycle of 18 stages: six Up, six Left and six Right. stage %
        /// 18 gives 0 to 17 and 0 is turned into 18, so the position is 1 to 18 and one branch
        /// always applies: stage 7 gives Left, stage 18 gives Right, stage 20 (position 2) gives Up
        /// and stage 0 gives Right.
        /// </summary>
        public static int GetCameraDirection(byte stage)
        {
            int ret = 0;
            byte bigStage = (byte)(stage % 18);
            if (bigStage == 0)
            {
                bigStage = 18;
            }

            if (bigStage <= 6)
            {
                ret = (int)ELanternGuideGameDirection.Up;
            }
            else if (bigStage <= 12)
            {
                ret = (int)ELanternGuideGameDirection.Left;
            }
            else if (bigStage <= 18)
            {
                ret = (int)ELanternGuideGameDirection.Right;
            }
            return ret;
        }
        #region 扫荡
        /// <summary>
        /// 存储扫荡数据
        /// </summary>
        /// <param name="sweepSwitch"></param>
        /// <param name="sweepTicketId"></param>
        /// <param name="sweepTicketCount"></param>
        public static void SerializeSweepInfo(bool sweepSwitch, uint sweepTicketId, ushort sweepTicketCount)
        {
            // Replaces the sweep switch, ticket id and ticket count together.
            m_SweepSwitch = sweepSwitch;
            m_SweepTicketId = sweepTicketId;
            m_SweepTicketCount = sweepTicketCount;
        }
        #endregion
        #region 星级奖励相关.

        public const byte MAX_STAR_GAINED = 3;

        /// <summary>
        /// 比较函数
        /// </summary>
        private static int SortStarRewardList(LanternStarRewardInfo x, LanternStarRewardInfo y)
        {
            // Reward indexes are bytes, so the difference lies between -255 and 255 and cannot
            // overflow; the list sorts by ascending index.
            return x.m_RewardIndex - y.m_RewardIndex;
        }

        /// <summary>
        /// 获得当前领取索引.
        /// </summary>
        public static byte GetCurStarRewardIndex()
        {
            // Returns the lowest reward index not yet gained; with rewards 1 and 2 gained and 3
            // not, it returns 3, and with all gained or an empty list it returns 0.
            byte ret = 0;

            // Sorts m_StarRewardList in place, so any other code walking that list sees it in
            // index order afterwards.
            m_StarRewardList.Sort(SortStarRewardList);

            for (int i = 0; i < m_StarRewardList.Count; ++i)
            {
                if (!m_StarRewardList[i].m_HasGained)
                {
                    ret = m_StarRewardList[i].m_RewardIndex;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 是否达到了星级奖励.
        /// </summary>
        public static bool AchieveStarReward()
        {
            // True as soon as one reward's star requirement is met by m_StarCount and that reward
            // is not yet gained; 25 stars with an ungained reward needing 20 gives true. Null
            // entries are logged and skipped.
            bool ret = false;
            int count = m_StarRewardList.Count;
            for (int i = 0; i < count; ++i)
            {
                LanternStarRewardInfo info = m_StarRewardList[i];
                if (info != null)
                {
                    if (m_StarCount >= info.m_StarDemanded && !info.m_HasGained)
                    {
                        ret = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData AchieveStarReward failed.LanternStarRewardInfo can not be null.");
                }
            }

            return ret;
        }

        /// <summary>
        /// 通过序列号获得星级目标信息
        /// </summary>
        public static LanternStarRewardInfo GetStarRewardInfoByIndex(byte index)
        {
            // Returns the first entry with the given reward index, or null when none matches.
            LanternStarRewardInfo ret = null;
            int count = m_StarRewardList.Count;
            for (int i = 0; i < count; ++i)
            {
                LanternStarRewardInfo info = m_StarRewardList[i];
                if (info != null)
                {
                    if (info.m_RewardIndex == index)
                    {
                        ret = info;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetStarRewardInfoByIndex failed.LanternStarRewardInfo can not be null.");
                }
            }

            return ret;
        }

        /// <summary>
        /// 取得参与额外奖励
        /// </summary>
        public static void GetLanternStarRewardByIndex(byte index)
        {
            // Marks the matching reward as gained in place, after which AchieveStarReward and
            // GetCurStarRewardIndex pass over it; an unknown index changes nothing.
            int count = m_StarRewardList.Count;
            for (int i = 0; i < count; ++i)
            {
                LanternStarRewardInfo info = m_StarRewardList[i];
                if (info != null)
                {
                    if (info.m_RewardIndex == index)
                    {
                        info.m_HasGained = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetLanternStarRewardByIndex failed.LanternStarRewardInfo can not be null.");
                }
            }
        }

        #endregion

        #region 区域相关.

        /// <summary>
        /// 通过序列号获得区域基本信息.
        /// </summary>
        public static LanternInstanceZoneBriefInfo GetZoneBriefInfoByIndex(byte index)
        {
            // Returns the first zone with the given zone index, or null when none matches;
            // SetLanternEndData relies on the null to skip zone activation.
            LanternInstanceZoneBriefInfo ret = null;
            int count = m_InstanceZoneList.Count;
            for (int i = 0; i < count; ++i)
            {
                LanternInstanceZoneBriefInfo info = m_InstanceZoneList[i];
                if (info != null)
                {
                    if (info.m_ZoneIndex == index)
                    {
                        ret = info;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetZoneBriefInfoByIndex failed.LanternInstanceZoneBriefInfo can not be null.");
                }
            }

            return ret;
        }
        /// <summary>
        /// 返回是否是第一个区域.
        /// </summary>
        public static bool IsFirstZone()
        {
            // Compares the current zone with the first list entry by zone index; an empty list, a
            // null first entry or no current zone logs an error and returns false.
            bool ret = false;
            if (m_InstanceZoneList != null && m_InstanceZoneList.Count > 0)
            {
                LanternInstanceZoneBriefInfo info = m_InstanceZoneList[0];
                if (info != null)
                {
                    if (m_CurZoneInfo != null)
                    {
                        ret = info.m_ZoneIndex == m_CurZoneInfo.m_ZoneIndex;
                    }
                    else
                    {
                        Debug.LogError("LanternData.IsFirstZone m_CurZoneInfo can not be null");
                    }
                }
                else
                {
                    Debug.LogError("LanternData.IsFirstZone info can not be null");
                }
            }
            else
            {
                Debug.LogError("LanternData.IsFirstZone m_InstanceZoneList can not be empty");
            }

            return ret;
        }

        /// <summary>
        /// 返回是否是最后一个区域.
        /// </summary>
        public static bool IsLastZone()
        {
            // The same check made against the last entry of m_InstanceZoneList.
            bool ret = false;
            if (m_InstanceZoneList != null && m_InstanceZoneList.Count > 0)
            {
                LanternInstanceZoneBriefInfo info = m_InstanceZoneList[m_InstanceZoneList.Count - 1];
                if (info != null)
                {
                    if (m_CurZoneInfo != null)
                    {
                        ret = info.m_ZoneIndex == m_CurZoneInfo.m_ZoneIndex;
                    }
                    else
                    {
                        Debug.LogError("LanternData.IsLastZone m_CurZoneInfo can not be null");
                    }
                }
                else
                {
                    Debug.LogError("LanternData.IsLastZone info can not be null");
                }
            }
            else
            {
                Debug.LogError("LanternData.IsLastZone m_InstanceZoneList can not be empty");
            }
            return ret;
        }

        /// <summary>
        /// 获得下一个区域序号.
        /// </summary>
        public static byte NextZoneIndex()
        {
            // Returns the zone index of the entry after the current zone, or 0 when there is none.
            byte ret = 0;
            if (m_CurZoneInfo != null && m_InstanceZoneList != null)
            {
                int index = GetListIndexByZoneIndex(m_CurZoneInfo.m_ZoneIndex);
                // If the current zone is not in the list, -1 becomes 0 here and the first zone is
                // returned; for the last zone the position equals Count, so 0 is returned with a
                // logged error.
                ++index;
                if (index > -1 && index < m_InstanceZoneList.Count)
                {
                    LanternInstanceZoneBriefInfo info = m_InstanceZoneList[index];
                    if (info != null)
                    {
                        ret = info.m_ZoneIndex;
                    }
                    else
                    {
                        Debug.LogError("LanternData.NextZoneIndex briefInfo can not be null");
                    }
                }
                else
                {
                    Debug.LogError("LanternData.NextZoneIndex index out of range");
                }
            }
            else
            {
                Debug.LogError("LanternData.NextZoneIndex m_InstanceZoneList can not be null");
            }

            return ret;
        }

        /// <summary>
        /// 获得上一个区域序号.
        /// </summary>
        public static byte PrevZoneIndex()
        {
            // One step back instead of forward: the first zone gives -1 and an unlisted zone gives
            // -2, both returning 0 with a logged error.
            byte ret = 0;
            if (m_CurZoneInfo != null && m_InstanceZoneList != null)
            {
                int index = GetListIndexByZoneIndex(m_CurZoneInfo.m_ZoneIndex);
                --index;
                if (index > -1 && index < m_InstanceZoneList.Count)
                {
                    LanternInstanceZoneBriefInfo info = m_InstanceZoneList[index];
                    if (info != null)
                    {
                        ret = info.m_ZoneIndex;
                    }
                    else
                    {
                        Debug.LogError("LanternData.NextZoneIndex briefInfo can not be null");
                    }
                }
                else
                {
                    Debug.LogError("LanternData.NextZoneIndex index out of range");
                }
            }
            else
            {
                Debug.LogError("LanternData.NextZoneIndex m_InstanceZoneList can not be null");
            }

            return ret;
        }

        /// <summary>
        /// 通过区域序号查找列表中序号.
        /// </summary>
        public static int GetListIndexByZoneIndex(byte zoneIndex)
        {
            // -1 means no entry matched; NextZoneIndex and PrevZoneIndex shift it before the range
            // check.
            int ret = -1;

            int count = m_InstanceZoneList.Count;
            for (int i = 0; i < count; ++i)
            {
                LanternInstanceZoneBriefInfo info = m_InstanceZoneList[i];
                if (info != null)
                {
                    if (info.m_ZoneIndex == zoneIndex)
                    {
                        ret = i;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetZoneBriefInfoByIndex failed.LanternInstanceZoneBriefInfo can not be null.");
                }
            }

            return ret;
        }

        /// <summary>
        /// 获得当前区域位于的页面.
        /// </summary>
        public static int GetInstanceZonePage(byte index, int perPageCount)
        {
            // Counts the non-null entries before the zone with the given index; index 0 stops at
            // once and an unknown index counts every non-null entry.
            int ret = 0;
            int listIndex = 0;
            int count = m_InstanceZoneList.Count;
            for (int i = 0; i < count; ++i)
            {
                LanternInstanceZoneBriefInfo info = m_InstanceZoneList[i];
                if (info != null)
                {
                    if (info.m_ZoneIndex == index || index == 0)
                    {
                        break;
                    }
                    ++listIndex;
                }
                else
                {
                    Debug.LogError("LanternData GetInstanceZonePage failed.LanternInstanceZoneBriefInfo can not be null.");
                }
            }

            // Rounds the position to the nearest page: with 5 per page, positions 0 to 2 give page
            // 0, 3 to 7 give page 1 and 8 gives page 2, since (8 + 2) / 5 = 2. The first branch
            // gives the same 0 the formula would.
            if (listIndex < perPageCount / 2)
            {
                ret = 0;
            }
            else
            {
                ret = (listIndex + perPageCount / 2) / perPageCount;
            }

            return ret;
        }

        #endregion

        #region 关卡相关

        /// <summary>
        /// 通过索引获得当前区域内关卡的基础信息.
        /// </summary>
        public static LanternZoneStageBriefInfo GetStageBriefInfoByIndex(byte index)
        {
            // Searches the current zone's stage list, which is read without a null check, so
            // m_CurZoneInfo must be set; returns null when no stage has the index.
            LanternZoneStageBriefInfo ret = null;

            var list = m_CurZoneInfo.m_StageList;
            int count = list.Count;
            for (int i = 0; i < count; ++i)
            {
                LanternZoneStageBriefInfo info = list[i];
                if (info != null)
                {
                    if (info.m_StageIndex == index)
                    {
                        ret = info;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetStageBriefInfoByIndex failed.LanternZoneStageBriefInfo can not be null.");
                }
            }

            return ret;
        }

        /// <summary>
        /// 检测灯神关卡是否存在.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool CheckLanternStageByIndex(byte index)
        {
            // The same search as GetStageBriefInfoByIndex, reporting only whether a match exists.
            bool ret = false;
            var list = m_CurZoneInfo.m_StageList;
            int count = list.Count;
            for (int i = 0; i < count; ++i)
            {
                LanternZoneStageBriefInfo info = list[i];
                if (info != null)
                {
                    if (info.m_StageIndex == index)
                    {
                        ret = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetStageBriefInfoByIndex failed.LanternZoneStageBriefInfo can not be null.");
                }
            }

            return ret;
        }

        /// <summary>
        /// 获得当前区域内的关卡页面信息.
        /// </summary>
        public static List<LanternZoneStagePageInfo> GetLanternStagePageList(int maxPerPage)
        {
            // Splits the current zone's stages into pages, rounding the page count up: 7 stages at
            // 3 per page give 3 pages holding positions 0-2, 3-5 and 6.
            List<LanternZoneStagePageInfo> retVal = new List<LanternZoneStagePageInfo>();
            int count = m_CurZoneInfo.m_StageList.Count;

            int pageNum = (count % maxPerPage == 0) ? (count / maxPerPage) : (count / maxPerPage + 1);
            for (int pageIndex = 0; pageIndex < pageNum; ++pageIndex)
            {
                LanternZoneStagePageInfo info = new LanternZoneStagePageInfo();
                info.m_Page = pageIndex;
                for (int i = (pageIndex * maxPerPage); i < (pageIndex * maxPerPage + maxPerPage); ++i)
                {
                    // Null entries are skipped, so a page can hold fewer stages than maxPerPage.
                    if (i < count && m_CurZoneInfo.m_StageList[i] != null)
                    {
                        // Writes the page number back into each stage for
                        // GetCurZoneStagePageByIndex, so this method must run before that lookup
                        // returns real pages.
                        m_CurZoneInfo.m_StageList[i].m_Page = pageIndex;
                        info.m_PageStageList.Add(m_CurZoneInfo.m_StageList[i]);
                    }
                }

                retVal.Add(info);
            }

            return retVal;
        }

        /// <summary>
        /// 获得指定关卡所在区域内页序号.
        /// </summary>
        public static int GetCurZoneStagePageByIndex(byte index)
        {
            // Returns the m_Page stored by the last GetLanternStagePageList call, or 0 when the
            // stage is absent.
            int ret = 0;

            var list = m_CurZoneInfo.m_StageList;
            int count = list.Count;
            for (int i = 0; i < count; ++i)
            {
                LanternZoneStageBriefInfo info = list[i];
                if (info != null)
                {
                    if (info.m_StageIndex == index)
                    {
                        ret = info.m_Page;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetCurZoneStagePageByIndex failed.LanternZoneStageBriefInfo can not be null.");
                }
            }

            return ret;
        }

        #endregion
        #region 碎片相关
        /// <summary>
        /// 通过序号获得碎片的信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static LanternPieceInfo GetPieceInfoByIndex(uint index)
        {
            // Returns the first piece with the given index, or null when none matches.
            LanternPieceInfo retVal = null;

            int count = m_ListPiece.Count;
            for (int i = 0; i < count; ++i)
            {
                LanternPieceInfo info = m_ListPiece[i];
                if (info != null)
                {
                    if (info.m_PieceIndex == index)
                    {
                        retVal = info;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetPieceInfoByIndex failed.LanternPieceInfo can not be null.");
                }
            }

            return retVal;
        }

        /// <summary>
        /// 重置碎片数目.
        /// </summary>
        public static void ResetLanternPieceInfoByIndex(uint index, uint count)
        {
            // Sets the count on the first piece with the index; an unknown index changes nothing.
            int max = m_ListPiece.Count;
            for (int i = 0; i < max; ++i)
            {
                LanternPieceInfo info = m_ListPiece[i];
                if (info != null)
                {
                    if (info.m_PieceIndex == index)
                    {
                        info.m_PieceCount = count;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData ResetLanternPieceInfoByIndex failed.LanternPieceInfo can not be null.");
                }
            }
        }

        /// <summary>
        /// 增加碎片的数目.
        /// </summary>
        public static void AddLanternPieceCountByIndex(uint index, uint count)
        {
            // Adds to the count of the first matching piece; stage results and sweep rewards both
            // go through here, and an unknown index adds nothing.
            int max = m_ListPiece.Count;
            for (int i = 0; i < max; ++i)
            {
                LanternPieceInfo info = m_ListPiece[i];
                if (info != null)
                {
                    if (info.m_PieceIndex == index)
                    {
                        info.m_PieceCount += count;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData ResetLanternPieceInfoByIndex failed.LanternPieceInfo can not be null.");
                }
            }
        }
        #endregion
        #region 邀请好友相关

        /// <summary>
        /// 返回好友本日能否被邀请.
        /// </summary>
        public static bool CheckFriendCanInvited(uint friendID)
        {
            // A friend can be invited unless listed in m_ListInvalidFriendID.
            bool retVal = true;
            if (m_ListInvalidFriendID.Contains(friendID))
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// 更新好友可邀请情况.
        /// </summary>
        public static void RefreshFriendInviteInfo(ushort count, List<uint> listFriendID)
        {
            // Replaces the remaining help count, then merges the given ids into the invalid list
            // without duplicates; listFriendID must not be null.
            m_FriendHelpChance = count;

            int listCount = listFriendID.Count;
            for (int i = 0; i < listCount; ++i)
            {
                uint friendID = listFriendID[i];
                if (!m_ListInvalidFriendID.Contains(friendID))
                {
                    m_ListInvalidFriendID.Add(friendID);
                }
            }
        }



        #endregion
        #region 能量之环相关
        /// <summary>
        /// 刷新数据
        /// </summary>
        public static void SetLanternVitFriendInfo(GameMsg_S2C_GetFriendContactInfoResult msg)
        {
            // Rebuilds all friend energy data from the reply's list through InitFriendList.
            InitFriendList(msg.m_FriendList);
        }
        /// <summary>
		/// 通过ID获取好友信息
		/// </summary>
		/// <param name="uid"></param>
		/// <returns></returns>
		public static LanternVitFriendInfo GetFriendInfoById(uint uid)
        {
            // Returns null for an unknown id; the two sort comparers use this to push unknown ids
            // to the end.
            if (m_VitFriendMap != null && m_VitFriendMap.ContainsKey(uid))
            {
                return m_VitFriendMap[uid];
            }
            return null;
        }
        /// <summary>
        /// 改变赠送列表
        /// </summary>
        /// <param name="sendSucIdList"></param>
        public static void ChangeSendList(List<uint> sendSucIdList)
        {
            // For each id confirmed as sent, adds one gift (m_nOnceGetVitNum) to that friend's
            // given total, raises the contact count and lowers m_SendIdCount; ids missing from the
            // send list or the map are logged and skipped.
            uint id = 0;
            for (int i = 0; i < sendSucIdList.Count; i++)
            {
                id = sendSucIdList[i];
                if (m_SendIdList.Contains(id))
                {
                    if (m_VitFriendMap.ContainsKey(id))
                    {
                        LanternVitFriendInfo info = m_VitFriendMap[id];
                        info.m_nGiveVitNum += m_nOnceGetVitNum;
                        m_SendIdCount--;
                        info.m_nContactNum++;
                    }
                    else
                    {
                        Debug.LogError("LanternData.ChangeSendList.Can't find info in m_GiftFriendMap,check key:" + id);
                    }
                }
                else
                {
                    Debug.LogError("LanternData.ChangeSendList.Can't find key in m_SendIdList,check key:" + id);
                }
            }

            // Resorting moves friends who were just given energy back, since SortSendUser orders
            // by given amount first; with a gift of 5, a friend at 0 moves behind every friend
            // still at 0.
            m_SendIdList.Sort(SortSendUser);
        }

        /// <summary>
        /// 改变可领取列表
        /// </summary>
        /// <param name="acceptSucIdList"></param>
        public static void ChangeAcceptList(List<uint> acceptSucIdList, Dictionary<uint, ushort> acceptFailIdDic)
        {
            // Collects the pending energy of each confirmed friend, zeroes it and drops the id
            // from the accept list; friends holding 5 and 3 add 8 to today's collected total and
            // to the crystal count.
            ushort countAdd = 0;
            uint id = 0;
            LanternVitFriendInfo info = null;
            for (int i = 0; i < acceptSucIdList.Count; i++)
            {
                id = acceptSucIdList[i];
                if (m_AcceptIdList.Contains(id))
                {
                    if (m_VitFriendMap.ContainsKey(id))
                    {
                        info = m_VitFriendMap[id];
                        countAdd += (ushort)info.m_nGetVitNum;
                        info.m_nGetVitNum = 0;
                        m_AcceptIdList.Remove(id);
                    }
                    else
                    {
                        Debug.LogError("LanternData.ChangeSendList.Can't find info in m_GiftFriendMap,check key:" + id);
                    }
                }
                else
                {
                    Debug.LogError("LanternData.ChangeSendList.Can't find key in m_SendIdList,check key:" + id);
                }
            }
            m_nGetVitNum += countAdd;
            m_CurCrystalCount += countAdd;
            // Mirrors the new crystal count into the local room member's lantern info when both
            // exist.
            if (RoomData.Me != null && RoomData.Me.m_LanternInfo != null)
            {
                RoomData.Me.m_LanternInfo.m_nCurCrystalCount = m_CurCrystalCount;
            }
            #region 领取能量失败
            // Among failures only the not-enough-familiarity reason removes the friend from the
            // accept list; ids failing for other reasons stay in it.
            foreach (var item in acceptFailIdDic.Keys)
            {
                var reason = acceptFailIdDic[item];
                if (reason == (uint)ErrorCode.ITEM_FAMILIARITY_NOT_ENOUGH)// 好友度不足
                {
                    if (m_VitFriendMap.ContainsKey(item))
                    {
                        m_AcceptIdList.Remove(item);
                    }
                }
            }
            #endregion
            // Resorting keeps the accept list ordered by collection time.
            m_AcceptIdList.Sort(SortAcceptUser);
        }
        #endregion

        /// <summary>
        /// 设置扫荡主界面的数据
        /// </summary>
        /// <param name="msg"></param>
        public static void OnQuickFinishParcloseSuc(GameMsg_S2C_QuickFinishParcloseSuc msg)
        {
            // Applies a sweep result: raises the current stage's sweep count in the zone's stage
            // list, adds each piece reward to the stored pieces and overwrites the star dust count
            // with the reply's remainder; a null message changes nothing.
            if (msg != null)
            {
                LanternPieceRewardInfo piece = null;
                if (m_CurStageInfo != null)
                {
                    // GetStageBriefInfoByIndex reads m_CurZoneInfo, so a current zone must be set
                    // whenever a current stage is.
                    LanternZoneStageBriefInfo stageBriefInfo = GetStageBriefInfoByIndex(m_CurStageInfo.m_StageIndex);
                    if (stageBriefInfo != null)
                    {
                        stageBriefInfo.m_CurSweepCount++;
                    }
                }

                List<LanternPieceRewardInfo> list = msg.m_PieceRewardInfoList;
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        piece = list[i];
                        if (piece != null)
                        {
                            AddLanternPieceCountByIndex(piece.m_PieceIndex, piece.m_PieceCount);
                        }
                    }
                }

                m_StarDustCount = msg.m_StarDustRemain;
            }
        }

        public static void RequestGoToLantern()
        {
            // When the lantern function switch is off, only a tip box is shown and nothing is
            // sent.
            var canOpenMagicLamp = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLamp);
            if (canOpenMagicLamp)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestLanternBaseInfo()
                {
                    m_nPhoneOS = (byte)CommonValue.PhoneOS //设备类型 IOS/ANDROID/PC
                });
                // Starts a wait keyed to the base-info result type right after the request goes
                // out.
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetLanternBaseInfoResult);
            }
            else
            {
                string content = SystemTips.GetTipsContent("LanternNotOpen");
                TipsBoxMgr.ShowOKTipsBox(content);
            }
        }

        public static void RequestCreatLanternRoom()
        {
            // Sends the create request with a default name from tips and an empty password; unlike
            // RequestGoToLantern, it neither checks the function switch nor starts a wait.
            NetworkMgr.SendMsg(new GameMsg_C2S_CreateLanternRoom()
            {
                m_strRoomName = SystemTips.GetTipsContent("CreateRoom_DefaultName"), //房间昵称
                m_strRoomPwd = string.Empty, //房间密码
                m_nRoomType = 3, //房间类型
                m_nPhoneOS = (byte)CommonValue.PhoneOS //操作系统	
            });
        }

        #region 能量之环内部方法

        /// <summary>
        /// 初始化好友列表
        /// </summary>
        /// <param name="friends"></param>
        private static void InitFriendList(List<LanternVitFriendInfo> friends)
        {
            // Everything is cleared first, so each reply replaces the previous data rather than
            // merging; a null list leaves the data empty and logs an error.
            ClearLanternVitData();
            if (friends != null)
            {
                // Each non-null friend in FriendData gets an entry built from name, online state
                // and offline time and joins the send list; role ids there must be unique, since
                // Dictionary.Add throws on a duplicate key.
                List<FriendInfo> friendList = FriendData.m_FriendList;
                FriendInfo friendInfo = null;
                LanternVitFriendInfo info = null;
                LanternVitFriendInfo lanternInfo = null;
                uint roleId = 0;
                for (int i = 0; i < friendList.Count; i++)
                {

                    friendInfo = friendList[i];
                    if (friendInfo != null)
                    {
                        info = new LanternVitFriendInfo();
                        roleId = friendInfo.m_nRoleID;
                        info.m_nFriendRoleID = friendInfo.m_nRoleID;
                        info.m_UserName = friendInfo.m_strRoleName;
                        info.m_IsOnline = friendInfo.IsOnLine;
                        info.m_nOfflineTime = friendInfo.m_nOfflineTime;
                        m_VitFriendMap.Add(roleId, info);
                        m_SendIdList.Add(roleId);//加入之后再排序
                    }
                }
                // Server records are laid over friends already in the map only; records for other
                // role ids are ignored.
                for (int i = 0; i < friends.Count; i++)
                {
                    lanternInfo = friends[i];
                    if (lanternInfo != null)
                    {
                        roleId = lanternInfo.m_nFriendRoleID;
                        if (m_VitFriendMap.ContainsKey(roleId))
                        {
                            info = m_VitFriendMap[roleId];
                            if (info != null)
                            {
                                info.m_nContactNum = lanternInfo.m_nContactNum;
                                info.m_nGiveVitNum = lanternInfo.m_nGiveVitNum;
                                info.m_nGiveVitTime = lanternInfo.m_nGiveVitTime;
                                info.m_nGetVitNum = lanternInfo.m_nGetVitNum;
                                info.m_nGetVitTime = lanternInfo.m_nGetVitTime;
                            }
                            // A friend with pending energy above 0 joins the accept list.
                            if (info.m_nGetVitNum > 0)
                            {
                                m_AcceptIdList.Add(roleId);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("LanternData,InitFriendList,index out of range,index:" + i);
                    }
                }
                #region 因为上面的初始化里IsGift这个状态都改空了 所以需要再遍历算出count
                // m_SendIdCount ends as the number of friends whose given total is still 0.
                foreach (var liInfo in m_VitFriendMap.Values)
                {
                    if (liInfo.m_nGiveVitNum == 0)
                    {
                        m_SendIdCount += 1;
                    }
                }
                #endregion
                // Both lists are sorted once all entries are in, since the comparers read the
                // finished map.
                m_SendIdList.Sort(SortSendUser);
                m_AcceptIdList.Sort(SortAcceptUser);
            }
            else
            {
                Debug.LogError("LanternData,InitFriendList,friends can't be null,check params");
            }

        }

        /// <summary>
        /// 可领取列表排序规则 领取时间升序
        /// </summary>
        private static int SortAcceptUser(uint x, uint y)
        {
            // Orders by energy collection time ascending; ids without info sort after known ones,
            // and two unknown ids compare as equal.
            LanternVitFriendInfo infoX = GetFriendInfoById(x);
            LanternVitFriendInfo infoY = GetFriendInfoById(y);

            if (infoX != null && infoY != null)
            {
                return infoX.m_nGetVitTime.CompareTo(infoY.m_nGetVitTime);
            }
            else if (infoX == null && infoY == null)
            {
                return 0;
            }
            else
            {
                return infoX == null ? 1 : -1;
            }
        }

        /// <summary>
        /// 赠送列表排序规则 1、双方能量升序（0排前，100排后 -2最前，2最后）2、在线状态升序 3、默契升序
        /// </summary>
        private static int SortSendUser(uint idX, uint idY)
        {
            // Orders known friends by given energy ascending, then online before offline, then by
            // contact count descending because Y is compared with X; two online friends at 0 with
            // contact counts 3 and 7 sort as 7 then 3. Unknown ids go last.
            LanternVitFriendInfo infoX = GetFriendInfoById(idX);
            LanternVitFriendInfo infoY = GetFriendInfoById(idY);

            if (infoX != null && infoY != null)
            {
                if (infoX.m_nGiveVitNum != infoY.m_nGiveVitNum)
                {
                    return infoX.m_nGiveVitNum.CompareTo(infoY.m_nGiveVitNum);
                }
                else if (infoX.m_IsOnline && !infoY.m_IsOnline)
                {
                    return -1;
                }
                else if (!infoX.m_IsOnline && infoY.m_IsOnline)
                {
                    return 1;
                }
                else
                {
                    return infoY.m_nContactNum.CompareTo(infoX.m_nContactNum);
                }
            }
            else if (infoX == null && infoY == null)
            {
                return 0;
            }
            else
            {
                return infoX == null ? 1 : -1;
            }
        }
        #endregion

        #region 方便引导判定用的
        public static bool IsLanternGuiding()
        {
            // True while any of the three guides is not at Max, including the None state
            // ClearLanternData leaves behind.
            return s_LobbyGuideStep != LanternGuideSmallStep.Max
                || s_MallGuideStep != LanternGuideSmallStep.Max
                || s_SingleGuideStep != LanternGuideSmallStep.Max;
        }
        public static bool IsLanternRoomGuide()
        {
            // Evaluates exactly the same condition as IsLanternGuiding.
            return s_LobbyGuideStep != LanternGuideSmallStep.Max
                || s_MallGuideStep != LanternGuideSmallStep.Max
                || s_SingleGuideStep != LanternGuideSmallStep.Max;
        }
        #endregion

        public static void RefreshTenEven()
        {
            // Copies the free and standard ten-times counts from the current stage; with no
            // current stage the old values remain.
            if (m_CurStageInfo != null)
            {
                m_nFreeTenTimeCount = m_CurStageInfo.m_nFreeTenTimeCount;
                m_nTenTimeCount = m_CurStageInfo.m_nTenTimeCount;
            }
        }

        #region 通用

        private static void SetLanternEndData(LanternEndDataInfo lanternEndData)
        {
            // Applies the part of a stage result shared by single and multi-player ends; callers
            // must set m_IsSuc first, and a null input changes nothing.
            if (lanternEndData != null)
            {
                //===客户端刷新-----start

                m_Star = lanternEndData.m_StarCount;

                // Only a win updates stage stars and stage opening; a loss just resets
                // m_NewActivedStage to 0.
                if (m_IsSuc)
                {
                    if (m_CurStageInfo != null)
                    {
                        // m_CurStageInfo takes the latest star count, while the zone's stage list
                        // keeps the best: a stage at 3 stars stays at 3 after a 2-star win.
                        m_CurStageInfo.m_StarGained = lanternEndData.m_StarCount;

                        LanternZoneStageBriefInfo stageBriefInfo = GetStageBriefInfoByIndex(m_CurStageInfo.m_StageIndex);
                        if (stageBriefInfo != null && stageBriefInfo.m_StarGained < lanternEndData.m_StarCount)
                        {
                            stageBriefInfo.m_StarGained = lanternEndData.m_StarCount;
                        }
                        //检测自动新开启关卡
                        if (lanternEndData.m_NewActivedStage != m_CurStageInfo.m_StageIndex)
                        {
                            // The reported stage differs from the one just played, so it counts as
                            // newly opened and is marked active in the zone list; a report equal
                            // to the current stage stores 0.
                            m_NewActivedStage = lanternEndData.m_NewActivedStage;

                            LanternZoneStageBriefInfo newStageInfo = GetStageBriefInfoByIndex(m_NewActivedStage);
                            if (newStageInfo != null)
                            {
                                newStageInfo.m_IsActived = true;
                            }
                        }
                        else
                        {
                            m_NewActivedStage = 0;
                        }
                    }
                }
                else
                {
                    m_NewActivedStage = 0;
                }
                // Experience and total stars come straight from the result, and the new total is
                // what AchieveStarReward compares against.
                m_Exp = lanternEndData.m_Exp;

                m_StarCount = lanternEndData.m_TotalStarCount;
                m_RewardList = lanternEndData.m_RewardList;

                m_PieceRewardList = lanternEndData.m_PieceRewardList;
                // m_HasEndStroy tells callers whether a closing story follows this result.
                m_HasEndStroy = lanternEndData.m_HasStroy;

                //增加碎片数目.
                int count = m_PieceRewardList.Count;
                // Each piece reward is added to the stored piece counts; null entries are logged
                // and skipped.
                for (int i = 0; i < count; i++)
                {
                    LanternPieceRewardInfo info = m_PieceRewardList[i];
                    if (info != null)
                    {
                        AddLanternPieceCountByIndex(info.m_PieceIndex, info.m_PieceCount);
                    }
                    else
                    {
                        Debug.LogError("LanternData SerializeStageEndData failed.LanternPieceRewardInfo can not be null.");
                    }
                }

                //区域开启.
                LanternInstanceZoneBriefInfo zoneBriefInfo = GetZoneBriefInfoByIndex(lanternEndData.m_NewActivedZone);
                // The reported zone is marked activated when it exists in the zone list; an index
                // with no entry changes nothing.
                if (zoneBriefInfo != null)
                {
                    zoneBriefInfo.m_HasActivated = true;
                }

                //设置最高记录.
                if (m_IsSuc && m_IsChooseMainPlot)
                {
                    // Best records move only upward and only for a won main-plot stage; a best
                    // stage of 4 stays 4 when a replay or a themed stage reports 3.
                    if (lanternEndData.m_NewActivedZone > m_MyBestZone)
                    {
                        m_MyBestZone = lanternEndData.m_NewActivedZone;
                    }

                    if (lanternEndData.m_NewActivedStage > m_MyBestStage)
                    {
                        m_MyBestStage = lanternEndData.m_NewActivedStage;
                    }
                }

                //前端灯尘.
                m_StarDustCount = lanternEndData.m_StarDustRemain;

                //===客户端刷新-----end
            }
        }

        #endregion
    }
}
