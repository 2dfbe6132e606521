/*
 * Holds the client's new-player guide and function-unlock state in static fields that network
 * handlers fill and UI code reads. InitNewGuideData sets the current guide stage from a server
 * reply and resets the sub-step index. NextGuideStep then walks that index through a fixed, lazily
 * built step list for the stage. GuideTipsDic loads dialog texts for every "Dialog" step name
 * once, and GetStepTips reads them. InitUnlockData and RefreshUnlockDic keep a per-function unlock
 * map that GetUnlockState reads, and NeedShowUnlockAni collects newly unlocked, currently open
 * functions into UnlockInfo for display.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.NewGuide;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Puzzle;
using SystemSetting = PrideLor.Client.Network.SystemSetting;

namespace PrideLor.Client.Logic.Guide
{
    public class NewGuideData
    {
        /// <summary>
        /// Current guide stage, cast straight from the server's guide ID in InitNewGuideData.
        /// NextGuideStep picks which step list m_CurrentStep indexes by this value.
        /// </summary>
        public static NewGuideStep m_NewGuideStep = NewGuideStep.None;
        public static bool m_GuideBlocking = false;
        public static string m_GuideTips = string.Empty;
        /// <summary>
        /// Starts true and is reset to true by ClearNewGuideStep. InitNewGuideData overwrites it
        /// with the server's completion flag, and ShowGuideReward reads it.
        /// </summary>
        public static bool m_GuideStepComplete = true;
        public static bool m_IsTryOnCloth = false;
        /// <summary>
        /// First entry of the server's parameter list. It is kept as a number, while the second
        /// entry is stored as text in m_NewGuideParam2.
        /// </summary>
        public static uint m_NewGuideParam;
        public static string m_NewGuideParam2;

        /// <summary>
        /// Zero-based index into the step list of the current stage. InitNewGuideData resets it to
        /// 0, and NextGuideStep advances it but never past the list's last index.
        /// </summary>
        public static byte m_CurrentStep = 0;

        /// <summary>
        /// When true, ShowGuideReward does not attach the scene switch to the reward window.
        /// </summary>
        public static bool m_NeedChangeScence = false;

        /// <summary>
        /// Set only by InitNewGuideData once a non-null guide reply arrives. HasGetNewGuideRes
        /// exposes it, and nothing in this class clears it.
        /// </summary>
        public static bool m_bHasGetNewGuideRes = false;

        static Dictionary<string, string> m_GuideTipsDic;
        static List<EHaveADanceStep> m_DanceStepList;
        static List<EMallGuideStep> m_MallStepList;
        static List<EItemBagGuideStep> m_BagStepList;
        static List<EMiShuGuideStep> m_MiShuStepList;
        static List<ETheEndGuideStep> m_EndStepList;
        /// <summary>
        /// Built on first access and reused afterwards, so the getter never returns null. The order
        /// of entries defines which step a given m_CurrentStep value means, e.g. index 2 is
        /// InviteDance.
        /// </summary>
        static List<EHaveADanceStep> DanceStepList
        {
            get
            {
                if (m_DanceStepList == null)
                {
                    m_DanceStepList = new List<EHaveADanceStep>();
                    m_DanceStepList.Add(EHaveADanceStep.Dialog_DanceStep_1);
                    m_DanceStepList.Add(EHaveADanceStep.TouchFriend);
                    m_DanceStepList.Add(EHaveADanceStep.InviteDance);
                    m_DanceStepList.Add(EHaveADanceStep.Dialog_DanceStep_2);
                    m_DanceStepList.Add(EHaveADanceStep.TouchFriend_2);
                    m_DanceStepList.Add(EHaveADanceStep.Dance);
                    m_DanceStepList.Add(EHaveADanceStep.ShowDanceRank);
                    m_DanceStepList.Add(EHaveADanceStep.Dialog_DanceStep_3);
                    m_DanceStepList.Add(EHaveADanceStep.EnterDanceLevel1);
                    m_DanceStepList.Add(EHaveADanceStep.EnterDanceLevel2);
                }
                return m_DanceStepList;
            }
        }
        /// <summary>
        /// Fourteen entries, so for the Mall stage m_CurrentStep stops at 13.
        /// </summary>
        static List<EMallGuideStep> MallStepList
        {
            get
            {
                if (m_MallStepList == null)
                {
                    m_MallStepList = new List<EMallGuideStep>();
                    m_MallStepList.Add(EMallGuideStep.Dialog_MallGudie_1);
                    m_MallStepList.Add(EMallGuideStep.OpenMall);
                    m_MallStepList.Add(EMallGuideStep.Dialog_MallGudie_2);
                    m_MallStepList.Add(EMallGuideStep.GetCloth);
                    m_MallStepList.Add(EMallGuideStep.Dialog_MallGudie_3);
                    m_MallStepList.Add(EMallGuideStep.ChooseClothLevel);
                    m_MallStepList.Add(EMallGuideStep.ChooseCloth);
                    m_MallStepList.Add(EMallGuideStep.Dialog_MallGudie_4);
                    m_MallStepList.Add(EMallGuideStep.BuyCloth);
                    m_MallStepList.Add(EMallGuideStep.Dialog_MallGudie_5);
                    m_MallStepList.Add(EMallGuideStep.ChooseHair);
                    m_MallStepList.Add(EMallGuideStep.BuyHair);
                    m_MallStepList.Add(EMallGuideStep.Dialog_MallGudie_6);
                    m_MallStepList.Add(EMallGuideStep.Close);
                }
                return m_MallStepList;
            }
        }
        /// <summary>
        /// Seven entries, so for the Item_Bag stage m_CurrentStep stops at 6.
        /// </summary>
        static List<EItemBagGuideStep> BagStepList
        {
            get
            {
                if (m_BagStepList == null)
                {
                    m_BagStepList = new List<EItemBagGuideStep>();
                    m_BagStepList.Add(EItemBagGuideStep.Dialog_ItemBagGuide_1);
                    m_BagStepList.Add(EItemBagGuideStep.OpenBag);
                    m_BagStepList.Add(EItemBagGuideStep.Dialog_ItemBagGuide_2);
                    m_BagStepList.Add(EItemBagGuideStep.BagHair);
                    m_BagStepList.Add(EItemBagGuideStep.BagDress);
                    m_BagStepList.Add(EItemBagGuideStep.Dialog_ItemBagGuide_3);
                    m_BagStepList.Add(EItemBagGuideStep.Tryon);
                }
                return m_BagStepList;
            }
        }
        /// <summary>
        /// Eleven entries, so for the Mishu stage m_CurrentStep stops at 10.
        /// </summary>
        static List<EMiShuGuideStep> MiShuStepList
        {
            get
            {
                if (m_MiShuStepList == null)
                {
                    m_MiShuStepList = new List<EMiShuGuideStep>();
                    m_MiShuStepList.Add(EMiShuGuideStep.Dialog_MiShuGuide_1);
                    m_MiShuStepList.Add(EMiShuGuideStep.OpenMiShu);
                    m_MiShuStepList.Add(EMiShuGuideStep.Dialog_MiShuGuide_2);
                    m_MiShuStepList.Add(EMiShuGuideStep.OpenMizhenji);
                    m_MiShuStepList.Add(EMiShuGuideStep.Dialog_MiShuGuide_3);
                    m_MiShuStepList.Add(EMiShuGuideStep.OpenBuedKeji);
                    m_MiShuStepList.Add(EMiShuGuideStep.SelectGrilfiendMiShu);
                    m_MiShuStepList.Add(EMiShuGuideStep.Dialog_MiShuGuide_4);
                    m_MiShuStepList.Add(EMiShuGuideStep.GrilFiend2Mizhen);
                    m_MiShuStepList.Add(EMiShuGuideStep.Dialog_MiShuGuide_5);
                    m_MiShuStepList.Add(EMiShuGuideStep.Collectgirlfriend);
                }
                return m_MiShuStepList;
            }
        }
        /// <summary>
        /// Four dialog entries. Advancing past the last one ends the guide in NextGuideStep.
        /// </summary>
        static List<ETheEndGuideStep> EndStepList
        {
            get
            {
                if (m_EndStepList == null)
                {
                    m_EndStepList = new List<ETheEndGuideStep>();
                    m_EndStepList.Add(ETheEndGuideStep.Dialog_TheEndGuide_1);
                    m_EndStepList.Add(ETheEndGuideStep.Dialog_TheEndGuide_2);
                    m_EndStepList.Add(ETheEndGuideStep.Dialog_TheEndGuide_3);
                    m_EndStepList.Add(ETheEndGuideStep.Dialog_TheEndGuide_4);
                }
                return m_EndStepList;
            }
        }
        public static Camera m_WorldUICarema;
        /// <summary>
        /// Screen anchors filled by AddFunctionPos and read by position in GetFuncTragetFunc.
        /// </summary>
        static List<Transform> m_FunctionPos;

        public static bool HasGetNewGuideRes
        {
            get { return NewGuideData.m_bHasGetNewGuideRes; }
        }

        /// <summary>
        /// NeedShowUnlockAni creates and fills this value, and outside code can read or replace it.
        /// It stays null when no shown function passed IsOpenedFunc.
        /// </summary>
        public static LevelUnlockInfo UnlockInfo
        {
            get
            {
                return m_UnlockInfo;
            }
            set
            {
                m_UnlockInfo = value;
            }
        }
        static LevelUnlockInfo m_UnlockInfo = null;
        /// <summary>
        /// Maps a function type to the flag read by GetUnlockState. While it is null, or lacks a
        /// type, GetUnlockState reports true.
        /// </summary>
        static Dictionary<UnlockFuncType, bool> m_UnlockFuncDic;

        /// <summary>
        /// Built once on first access by walking each step enum from its first to its last listed
        /// value. Each name that starts with "Dialog" becomes a key, and its text comes from
        /// SystemTips.GetTipsContent.
        /// </summary>
        static Dictionary<string, string> GuideTipsDic
        {
            get
            {
                if (m_GuideTipsDic == null)
                {
                    string tipsName = null;
                    string tipsContent = null;

                    m_GuideTipsDic = new Dictionary<string, string>();

                    #region Dance-Tips
                    // Stepping the enum numerically also visits undefined values between members.
                    // Their ToString is a number, which fails the "Dialog" test, so they are
                    // skipped.
                    for (EHaveADanceStep tStep = EHaveADanceStep.Dialog_DanceStep_1; tStep <= EHaveADanceStep.EnterDanceLevel2; tStep++)
                    {
                        tipsName = tStep.ToString();
                        // The ContainsKey test prevents Dictionary.Add from throwing if two enums
                        // produce the same name.
                        if (tipsName.StartsWith("Dialog")
                            && !m_GuideTipsDic.ContainsKey(tipsName))
                        {
                            tipsContent = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(tipsName);
                            m_GuideTipsDic.Add(tipsName, tipsContent);
                        }
                    }
                    #endregion

                    #region Mall-Tips
                    for (EMallGuideStep tMStep = EMallGuideStep.Dialog_MallGudie_1; tMStep <= EMallGuideStep.Close; tMStep++)
                    {
                        tipsName = tMStep.ToString();
                        if (tipsName.StartsWith("Dialog")
                            && !m_GuideTipsDic.ContainsKey(tipsName))
                        {
                            tipsContent = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(tipsName);
                            m_GuideTipsDic.Add(tipsName, tipsContent);
                        }
                    }
                    #endregion
                    #region ItemBag-Tips

                    for (EItemBagGuideStep tBStep = EItemBagGuideStep.Dialog_ItemBagGuide_1; tBStep <= EItemBagGuideStep.Tryon; tBStep++)
                    {
                        tipsName = tBStep.ToString();
                        if (tipsName.StartsWith("Dialog")
                            && !m_GuideTipsDic.ContainsKey(tipsName))
                        {
                            tipsContent = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(tipsName);
                            m_GuideTipsDic.Add(tipsName, tipsContent);
                        }
                    }
                    #endregion
                    #region Misu-Tips
                    for (EMiShuGuideStep tSStep = EMiShuGuideStep.Dialog_MiShuGuide_1; tSStep <= EMiShuGuideStep.Collectgirlfriend; tSStep++)
                    {
                        tipsName = tSStep.ToString();
                        if (tipsName.StartsWith("Dialog")
                            && !m_GuideTipsDic.ContainsKey(tipsName))
                        {
                            tipsContent = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(tipsName);
                            m_GuideTipsDic.Add(tipsName, tipsContent);
                        }
                    }
                    #endregion

                    #region End-Tips
                    for (ETheEndGuideStep tEStep = ETheEndGuideStep.Dialog_TheEndGuide_1; tEStep <= ETheEndGuideStep.Dialog_TheEndGuide_4; tEStep++)
                    {
                        tipsName = tEStep.ToString();
                        if (tipsName.StartsWith("Dialog")
                            && !m_GuideTipsDic.ContainsKey(tipsName))
                        {
                            tipsContent = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(tipsName);
                            m_GuideTipsDic.Add(tipsName, tipsContent);
                        }
                    }
                    #endregion
                }
                return m_GuideTipsDic;
            }

        }

        /// <summary>
        /// Returns the cached dialog text for a step name, or null when the name is not a "Dialog"
        /// step of any of the five enums.
        /// </summary>
        public static string GetStepTips(string tipsName)
        {
            Dictionary<string, string> temp = GuideTipsDic;
            string tipsContent = null;
            if (temp != null && temp.ContainsKey(tipsName))
            {
                tipsContent = temp[tipsName];
            }
            return tipsContent;
        }
        /// <summary>
        /// Resets the guide to its idle state. m_CurrentStep, the parameters, m_bHasGetNewGuideRes
        /// and UnlockInfo are left as they are. Dropping the unlock map makes GetUnlockState return
        /// true for every function until InitUnlockData or RefreshUnlockDic runs again.
        /// </summary>
        public static void ClearNewGuideStep()
        {
            m_NewGuideStep = NewGuideStep.None;
            m_GuideBlocking = false;
            m_GuideTips = string.Empty;
            m_GuideStepComplete = true;
            m_UnlockFuncDic = null;
            m_IsTryOnCloth = false;

        }

        /// <summary>
        /// Replaces any earlier anchor list with the given transforms, in order, and stores the
        /// camera used for world UI. A null array throws, because its Length is read.
        /// </summary>
        public static void AddFunctionPos(Transform[] tempPos,Camera tempCamrea)
        {
            m_WorldUICarema = tempCamrea;
            m_FunctionPos = new List<Transform>();
            for (int i = 0; i < tempPos.Length; i++)
            {
                m_FunctionPos.Add(tempPos[i].transform);
            }
        }

        /// <summary>
        /// funcID is one-based. With three anchors, funcID 1 gives index 0 and funcID 3 gives index
        /// 2, while 0, negative values and 4 return null, as does a call before AddFunctionPos.
        /// </summary>
        public static Transform GetFuncTragetFunc(int funcID)
        {
            Transform target = null;
            if (m_FunctionPos != null && funcID <= m_FunctionPos.Count && funcID > 0)
            {
                int index = funcID - 1;
                target = m_FunctionPos[index];
            }
            return target;
        }

        #region 网络处理

        /// <summary>
        /// Applies the server's guide state. A null reply changes nothing and leaves
        /// HasGetNewGuideRes as it was.
        /// </summary>
        public static void InitNewGuideData(GameMsg_S2C_GuideStepRes res)
        {
            if (res != null)
            {
                // Each new stage starts from its first sub-step.
                m_CurrentStep = 0;
                m_NewGuideStep = (NewGuideStep)res.m_CurNewGuideID;

                PlayerBase MainPlayer = CommonLogicData.MainPlayer;
                // Reports the tutorial end to the platform only when the stored flag goes from
                // false to true. Because the flag starts as true, a first reply that is already
                // complete does not report it.
                if (!m_GuideStepComplete && res.m_IsCompleteNewGuide)
                {
                    PrideLor.Client.Common.PCommonLogic.CallPlatformMethod("AnalysisEndTutorial", MainPlayer.RoleAttr.RoleID.ToString());
                }
                m_GuideStepComplete = res.m_IsCompleteNewGuide;

                // With exactly one parameter, m_NewGuideParam2 keeps whatever it held before. With
                // none, neither parameter changes.
                if (res.m_ParamList != null && res.m_ParamList.Count >= 1)
                {
                    m_NewGuideParam = res.m_ParamList[0];
                    if (res.m_ParamList.Count >= 2)
                    {
                        m_NewGuideParam2 = res.m_ParamList[1].ToString();
                    }
                }

                m_bHasGetNewGuideRes = true;
            }
        }

        /// <summary>
        /// Rebuilds the unlock map from the full server list, storing each entry's m_IsLocked value
        /// under its function type. A function type that appears twice makes Dictionary.Add throw.
        /// </summary>
        public static void InitUnlockData(GameMsg_S2C_AllUnlockFuncdata res)
        {
            if (res != null)
            {
                m_UnlockFuncDic = new Dictionary<UnlockFuncType, bool>();
                bool unlockState = false;
                UnlockFuncType functionType = UnlockFuncType.None;
                List<AllUnlockFuncInfo> functions = res.m_FuncInfolist;
                for (int i= 0;i<functions.Count;i++)
                {
                    functionType = (UnlockFuncType)functions[i].m_FunctionType;
                    unlockState = functions[i].m_IsLocked;
                    m_UnlockFuncDic.Add(functionType,unlockState);
                }
            }
        }
        /// <summary>
        /// 刷新等级解锁功能 
        /// </summary>
        public static void RefreshUnlockDic(GameMsg_S2C_ShowUnlockFunc res)
        {
            if (res != null)
            {
                List<UnlockFuncInfo> tempList = res.m_NeedUnLockFunc;

                // Runs before the map update, so only functions named in this message are
                // candidates for the unlock display.
                NeedShowUnlockAni(tempList);

                UnlockFuncInfo unlockInfo = null;

                for (int i = 0; i < tempList.Count; i++)
                {
                    unlockInfo = tempList[i];
                    if (unlockInfo != null)
                    {
                        UnlockFuncType functionType = (UnlockFuncType)unlockInfo.m_FunctionType;
                        // Every function in the message is marked true, whether it was already in
                        // the map or is added now. The map is created on demand if InitUnlockData
                        // has not run.
                        if (m_UnlockFuncDic != null && m_UnlockFuncDic.ContainsKey(functionType))
                        {
                            m_UnlockFuncDic[functionType] = true;
                        }
                        else
                        {
                            if (m_UnlockFuncDic == null)
                            {
                                m_UnlockFuncDic = new Dictionary<UnlockFuncType, bool>();
                            }
                            m_UnlockFuncDic.Add(functionType,true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored flag for the type. Types never reported by the server, or any type
        /// when the map is null, give true.
        /// </summary>
        public static bool GetUnlockState(UnlockFuncType functionType)
        {
            if (m_UnlockFuncDic != null && m_UnlockFuncDic.ContainsKey(functionType))
            {
                return m_UnlockFuncDic[functionType];
            }
            return true;
        }

        /// <summary>
        /// Adds the ID and description of each listed function that IsOpenedFunc accepts. Entries
        /// are appended to an existing UnlockInfo, so several messages add up until outside code
        /// replaces or clears it.
        /// </summary>
        public static void NeedShowUnlockAni(List<UnlockFuncInfo> tempList)
        {
            if (m_UnlockInfo == null)
            {
                m_UnlockInfo = new LevelUnlockInfo();
            }
            if (tempList != null)
            {
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (tempList[i] != null && IsOpenedFunc(tempList[i].m_FunctionType))
                    {
                        m_UnlockInfo.m_FunctionID.Add(tempList[i].m_FunctionType);
                        m_UnlockInfo.m_Describe.Add(tempList[i].m_Description);
                    }
                }
                // When nothing has been collected, UnlockInfo is set back to null, so readers can
                // treat null as nothing to show.
                if (m_UnlockInfo.m_FunctionID.Count <= 0)
                {
                    m_UnlockInfo = null;
                }
            }
        }

        /// <summary>
        /// Decides from current activity data and system switches whether an unlocked function is
        /// open now. Types without a case return false, so they never reach the unlock display.
        /// </summary>
        static bool IsOpenedFunc(uint funcID)
        {
            switch((UnlockFuncType)funcID)
            {
                case UnlockFuncType.FresherReward:
                    if (AllActivityData.m_FresherRewardDataInfo != null && AllActivityData.m_FresherRewardDataInfo.m_bIsOpen)
                    {
                        return true;
                    }
                    return false;
                case UnlockFuncType.FresherQuest:
                    if (FresherQuestData.m_bIsOpen)
                    {
                        return true;
                    }
                    return false;
                case UnlockFuncType.OnlineTime:
                    if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen)
                    {
                        return true;
                    }
                    return false;
                case UnlockFuncType.Puzzle:
                    if (PuzzleData.m_PuzzleOpen)
                    {
                        return true;
                    }
                    return false;
                case UnlockFuncType.MagicArray:
                    if (SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicArray))
                    {
                        return true;
                    }
                    return false;
                case UnlockFuncType.CatTreasure:
                    if (SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.CatTreasure))
                    {
                        return true;
                    }
                    return false;
                case UnlockFuncType.FirstRechange:
                    if (SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge))
                    {
                        return true;
                    }
                    return false;
                case UnlockFuncType.TotalRechange:
                    if (AllActivityData.isOpened(ActivityType.Activity_ChargeReward))
                    {
                        return true;
                    }
                    return false;
                // True only when the ExpenseAndRecharge activity is open and at least one of
                // ChargeReward and SpendReward is closed. For example, with all three open this
                // returns false.
                case UnlockFuncType.DailyConsume:
                    if (AllActivityData.isOpened(ActivityType.Activity_ExpenseAndRecharge))
                    {
                        if (!AllActivityData.isOpened(ActivityType.Activity_ChargeReward) || !AllActivityData.isOpened(ActivityType.Activity_SpendReward))
                        {
                            return true;
                        }
                    }
                    return false;
                case UnlockFuncType.Exchange:
                    if (AllActivityData.isOpened(ActivityType.Activity_ItemReward))
                    {
                        return true;
                    }
                    return false;
                case UnlockFuncType.StarShow:
                    if (SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.StarShow))
                    {
                        return true;
                    }
                    return false;
                case UnlockFuncType.Activity:
                    if (Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicArray))
                    {
                        return true;
                    }
                    return false;
                case UnlockFuncType.Welfare:
                    // Welfare counts as open only while the HideForIos switch is off.
                    if (!SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))//ios
                    {
                        return true;
                    }
                    return false;

                case UnlockFuncType.TotalConsume:
                    if (AllActivityData.isOpened(ActivityType.Activity_SpendReward))
                    {
                        return true;
                    }
                    return false;

                case UnlockFuncType.OneYuan:
                    if (SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.OneYuan) && PrideLor.Client.Logic.OneYuan.OneYuanData.IsShowIcon())
                    {
                        return true;
                    }
                    return false;

                case UnlockFuncType.LoveFund:
                    // All three conditions must hold: the LoveFund switch is on, the platform
                    // allows the fund, and not every reward has been claimed.
                    return SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LoveFund) && PrideLor.Client.Logic.LoveFund.LoveFundData.IsPlatformOpen && !PrideLor.Client.Logic.LoveFund.LoveFundData.HasAllReward;
                case UnlockFuncType.MonthCard:
                    return SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MonthCard);
                case UnlockFuncType.LWStar:
                    return SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LWStar);
            }

            return false;
        }

        /// <summary>
        /// Moves to the next sub-step of the current stage. On the last step of most stages the
        /// index stays where it is, so extra calls do nothing. Stages without a case, such as None,
        /// are ignored. The null checks always pass, because the list getters build their lists on
        /// demand.
        /// </summary>
        public static void NextGuideStep()
        {
            switch (m_NewGuideStep)
            {
                case NewGuideStep.HaveADance:
                    if (DanceStepList != null)
                    {
                        // Computed as int so the bounds check sees the real next index before the
                        // value is narrowed back to byte.
                        int tempStep = m_CurrentStep + 1;
                        if (tempStep < DanceStepList.Count)
                        {
                            m_CurrentStep = (byte)tempStep;
                        }
                    }
                    break;
                case NewGuideStep.Mall:
                    if (MallStepList != null)
                    {
                        int tempStep = m_CurrentStep + 1;
                        if (tempStep < MallStepList.Count)
                        {
                            m_CurrentStep = (byte)tempStep;
                        }
                    }
                    break;
                case NewGuideStep.Item_Bag:
                    if (BagStepList != null)
                    {
                        int tempStep = m_CurrentStep + 1;
                        if (tempStep < BagStepList.Count)
                        {
                            m_CurrentStep = (byte)tempStep;
                        }
                    }
                    break;
                case NewGuideStep.Mishu:
                    if (MiShuStepList != null)
                    {
                        int tempStep = m_CurrentStep + 1;
                        if (tempStep < MiShuStepList.Count)
                        {
                            m_CurrentStep = (byte)tempStep;
                        }
                    }
                    break;
                case NewGuideStep.TheGuideEnds:
                    if (EndStepList != null)
                    {
                        int tempStep = m_CurrentStep + 1;
                        if (tempStep < EndStepList.Count)
                        {
                            m_CurrentStep = (byte)tempStep;
                        }
                        else
                        {
                            m_NewGuideStep = NewGuideStep.None;
                            m_CurrentStep = 0;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the guide reward window from the server's items, gold, bound currency and
        /// experience, then shows it. A null reply shows nothing.
        /// </summary>
        public static void ShowGuideReward(GameMsg_S2C_GetGuideReward res)
        {
            if (res != null)
            {
                Client.Logic.Reward.RewardWndParam param = new PrideLor.Client.Logic.Reward.RewardWndParam();
                param.m_type = Logic.Reward.RewardWndType.NewGuideReward;
                param.m_str = string.Empty;

                param.SetReward(res.m_Reward.m_ListRewardItems);
                param.AddMoney(Money_Type.GoldCoin, (uint)res.m_Reward.m_nMoney);
                param.AddMoney(Client.Common.Money_Type.MBbind, (uint)res.m_Reward.m_nBindMoney);
                param.m_Exp = res.m_Exp;
                // Only during an unfinished guide at the SelectCloths stage, and while
                // m_NeedChangeScence is false, does closing the reward window switch back to the
                // world scene.
                if (!m_GuideStepComplete
                    && m_NewGuideStep == NewGuideStep.SelectCloths
                    && !m_NeedChangeScence)
                {
                    param.m_OnHideReward = OnChangeScence;
                }
                CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_reward, param);
            }
        }

        /// <summary>
        /// Hide callback for the reward window. It releases the novice teaching data first and then
        /// asks SceneSwitchMgr to switch to the world UI scene.
        /// </summary>
        static void OnChangeScence()
        {
            NoviceTeachData.DestroyData();
            Logic.Scene.SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, new BackToWorldData()));
        }

        #endregion
    }
}
