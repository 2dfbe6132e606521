/*
 * Holds static client state for the LWStar charm feature: charm level and value, privilege use
 * counts, exchange records, hall-of-fame positions, lottery data, guide progress and entering or
 * leaving the feature. Server response handlers fill it through setters such as SetExchangeData,
 * InitPrivilegeData and SetUsePrivilegeData. Queries combine these fields with tables in
 * StaticData.LWStarDataMgr. Changing CharmLevel drops the cached exchange item and re-sorts the
 * privilege data. ClearModelData resets per-visit state when leaving the feature, and ClearData
 * also drops lottery data and durations. SerializaGuideData picks the starting guide step, and
 * NextGuide walks SortLWStarGuideList until it reaches Max.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;

using PrideLor.Client.Common;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.LWStar
{
    public class LWStarData
    {
        private static byte sCharmLevel;
        private static int sCharmValue;
        private static ushort sUnlockLevel;//解锁等级

        public static List<LotteryInfo> sLotteryInfoList;

        public static uint sPartyDuration;
        public static uint sMusicDuration;
        public static uint sDanceDuration;

        /// <summary>
        /// Maps a privilege id to its remaining count. It is null until InitPrivilegeData runs and
        /// again after ClearModelData, and readers treat null as a count of zero.
        /// </summary>
        private static Dictionary<byte, short> sPrivilegeInfoDic;

        private static List<FameRoleInfo> sHallOfFameRoleList;
        private static Dictionary<byte, List<string>> sFamePosDic;

        private static bool sIsHaveNewEvent;

        /// <summary>
        /// This field and sIsRespone are always set together by SetUsePrivilegeData.
        /// UpdatePrivilegeUsedCount decrements the count stored under this id.
        /// </summary>
        private static byte sUsedPrivilegeId;
        private static bool sIsRespone;

        private static CItemInfo sExchangeNeedItem;
        /// <summary>
        /// Null until SetExchangeData or AddExchanged runs. SetExchangeData stores the message's
        /// own list object, so AddExchanged appends to that same list.
        /// </summary>
        private static List<uint> sHasExchangeList;
        /// <summary>
        /// Starts as true, and ClearModelData does not reset it; only IsGainMedal and
        /// SetExchangeData change it.
        /// </summary>
        private static bool sHasGainMedal = true;

        /// <summary>
        /// Set to true by ShowLWStarAllScene and back to false by ClearModelData. The panel route
        /// in ShowLWStarPartScene never sets it.
        /// </summary>
        private static bool sIsInScene;

        #region Guide
        private static List<ELWStarGuideStep> s_GuideStepList;
        private static ELWStarGuideStep s_CurrentGuideStep;

        private static bool s_IsReviewGuide;

        public static ELWStarGuideStep CurrentGuideStep
        {
            get
            {
                return s_CurrentGuideStep;
            }
        }

        public static bool IsReViewGuide
        {
            get { return s_IsReviewGuide; }
            // Turning review off after the guide is finished parks the current step at Max.
            // Turning it on leaves the step alone until SerializaGuideData runs.
            set
            {
                if (value == false && IsGuideFinished)
                {
                    s_CurrentGuideStep = ELWStarGuideStep.Max;
                }
                s_IsReviewGuide = value;
            }
        }

        public static bool IsGuideFinished
        {
            get
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null && player.RoleAttr != null)
                {
                    // 魅力榜指导
                    return player.RoleAttr.HasFinishGuide(GuideType.LWStarGuide);
                }
                // Reported as unfinished when there is no main player or it has no RoleAttr.
                return false;
            }
        }

        public static List<ELWStarGuideStep> SortLWStarGuideList
        {
            get
            {
                // Built lazily once, in enum order, from every step starting at
                // Privilege_Guide_Introduction up to but not including Max.
                if (s_GuideStepList == null)
                {
                    s_GuideStepList = new List<ELWStarGuideStep>();
                    for (ELWStarGuideStep step = ELWStarGuideStep.Privilege_Guide_Introduction; step < ELWStarGuideStep.Max; step++)
                    {
                        s_GuideStepList.Add(step);
                    }
                }
                return s_GuideStepList;
            }
        }
        #endregion

        public static byte CharmLevel
        {
            get
            {
                return sCharmLevel;
            }
            internal set
            {
                // Only a real change has effects. Setting the same level again neither clears the
                // exchange cache nor re-sorts.
                if (sCharmLevel != value)
                {
                    sCharmLevel = value;
                    sExchangeNeedItem = null;
                    // 魅力等级改变，重新排序
                    // 魅力礼包
                    StaticData.LWStarDataMgr.SortPrivilegeData(sCharmLevel);
                }
            }
        }

        public static int CharmValue
        {
            get
            {
                return sCharmValue;
            }
            internal set
            {
                sCharmValue = value;
            }
        }

        public static ushort UnLockLevel
        {
            get
            {
                // Zero means the value has not been read yet. It comes from the LWStar_UnlockLevel
                // tip text and falls back to 12 when that text does not parse. A text that parses
                // to 0 stays 0 and is read again on every access.
                if (sUnlockLevel == 0)
                {
                    string val = SystemTips.GetTipsContent("LWStar_UnlockLevel");
                    if (!ushort.TryParse(val, out sUnlockLevel))
                    {
                        sUnlockLevel = 12;
                    }
                }
                return sUnlockLevel;
            }
        }

        public static bool IsHaveNewEvent
        {
            get
            {
                return sIsHaveNewEvent;
            }
            set
            {
                sIsHaveNewEvent = value;
            }
        }

        public static List<FameRoleInfo> FameRoleInfoList
        {
            get
            {
                return sHallOfFameRoleList;
            }
            internal set
            {
                sHallOfFameRoleList = value;
            }
        }

        public static bool PrivilegeChangedCharmValue
        {
            get;
            set;
        }

        /// <summary>
        /// 获得选手名称
        /// </summary>
        /// <param name="sex"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetHallPlayerPosName(byte sex, int index)
        {
            // The position tables are filled lazily: key 1 holds four boy names and key 2 holds
            // four girl names.
            if (sFamePosDic == null)
            {
                // 初始化排名数据
                sFamePosDic = new Dictionary<byte, List<string>>();
            }

            if (sFamePosDic.Count == 0)
            {
                // 男
                List<string> posList = new List<string>() { "RANKBOY01", "RANKBOY02", "RANKBOY03", "RANKBOY04" };
                sFamePosDic.Add(1, posList);
                // 女
                posList = new List<string>() { "RANKGIRL01", "RANKGIRL02", "RANKGIRL03", "RANKGIRL04" };
                sFamePosDic.Add(2, posList);
            }

            // Index 0 always gets DANCESTAR01 whatever the sex. Any other index gets a random name
            // from that sex's list, since Range with int bounds excludes the upper bound. For
            // example, sex 2 and index 3 returns one of the four RANKGIRL names. An unknown sex
            // returns null.
            if (index == 0)
            {
                return "DANCESTAR01";
            }
            else
            {
                if (sFamePosDic.ContainsKey(sex))
                {
                    List<string> posList = sFamePosDic[sex];
                    if (posList != null && posList.Count > 0)
                    {
                        return posList[UnityEngine.Random.Range(0, posList.Count)];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 领取魅力礼包是否有回应
        /// </summary>
        public static bool IsRespone
        {
            get
            {
                return sIsRespone;
            }
        }

        public static bool IsInScene
        {
            get
            {
                return sIsInScene;
            }
        }

        /// <summary>
        /// 下一等级兑换的道具
        /// </summary>
        public static CItemInfo ExchangeNeedItem
        {
            get
            {
                // Cached from the level at first read; ClearModelData and a CharmLevel change
                // reset it.
                if (sExchangeNeedItem == null)
                {
                    // If the manager returns null nothing is cached, so the lookup repeats on the
                    // next read.
                    sExchangeNeedItem = StaticData.LWStarDataMgr.GetExchangeNeedItem(sCharmLevel);
                }
                return sExchangeNeedItem;
            }
        }

        public static bool IsGainMedal
        {
            get
            {
                return sHasGainMedal;
            }
            internal set
            {
                sHasGainMedal = value;
            }
        }

        /// <summary>
        /// 读取勇士指导数据
        /// </summary>
        public static void SerializaGuideData()
        {
            // Starts at Max, and stays there when there is no main player.
            s_CurrentGuideStep = ELWStarGuideStep.Max;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                // A finished guide outside review mode stays at Max. An unfinished guide, or any
                // review, starts at the introduction step.
                if (player.RoleAttr.HasFinishGuide(GuideType.LWStarGuide) && IsReViewGuide == false)
                {
                    s_CurrentGuideStep = ELWStarGuideStep.Max;
                }
                else
                {
                    s_CurrentGuideStep = ELWStarGuideStep.Privilege_Guide_Introduction;
                }
            }
        }

        /// <summary>
        /// 下一个向导步骤
        /// </summary>
        public static void NextGuide()
        {
            if (IsReViewGuide == false)
            {
                // The finish request goes out only when leaving the introduction step outside
                // review mode, so replaying the guide in review never sends it again.
                if (s_CurrentGuideStep == ELWStarGuideStep.Privilege_Guide_Introduction)
                {
                    // 发送魅力勇士指导状态
                    NetworkMgr.SendMsg(new GameMsg_C2S_RequestGuideFinish() { mGuideType = (uint)GuideType.LWStarGuide });
                }
            }

            // Max is not in the list, so IndexOf returns -1 and the step wraps to index 0, the
            // introduction. After the last step the index equals Count and the step becomes Max.
            int nextIndex = SortLWStarGuideList.IndexOf(s_CurrentGuideStep) + 1;
            if (nextIndex < SortLWStarGuideList.Count)
            {
                s_CurrentGuideStep = SortLWStarGuideList[nextIndex];
            }
            else
            {
                s_CurrentGuideStep = ELWStarGuideStep.Max;
            }
        }

        /// <summary>
        /// 设置兑换相关数据
        /// </summary>
        public static void SetExchangeData(GameMsg_S2C_LWStar_GetExchangeClothRes msg)
        {
            sHasExchangeList = msg.m_listHasExchangeId;
            // Replaces the whole exchange state from the server response.
            sHasGainMedal = msg.m_IsGainMedal;
        }

        /// <summary>
        /// 添加已兑换列表
        /// </summary>
        public static void AddExchanged(uint itemId)
        {
            if (sHasExchangeList == null)
            {
                sHasExchangeList = new List<uint>();
            }
            // Duplicate ids are not checked; HasExchanged only asks whether an id is present.
            sHasExchangeList.Add(itemId);
        }

        /// <summary>
        /// 是否已兑换
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public static bool HasExchanged(uint itemId)
        {
            if (sHasExchangeList != null)
            {
                return sHasExchangeList.Contains(itemId);
            }
            return false;
        }

        /// <summary>
        /// 装备是否在等级范围内
        /// </summary>
        /// <param name="selectItemList"></param>
        /// <returns></returns>
        public static bool IsHaveUselessCloth(List<uint> selectItemList)
        {
            // Returns true only when the LWStar function switch is on and the manager reports at
            // least one item. The sex is passed as 1 for male and 2 otherwise.
            if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LWStar))
                return false;

            // 不满足处理
            List<ItemTitleStruct> uesslessList = StaticData.LWStarDataMgr.HandleUselessCloth(
                selectItemList, 
                CommonLogic.GetMainPlayerSexType() == Sex_Type.Male ? 1 : 2, 
                sCharmLevel);
            if (uesslessList != null && uesslessList.Count > 0)
            {
                StringBuilder msgBuilder = new StringBuilder();
                msgBuilder.Append(SystemTips.GetTipsContent("UpdateClothGroup_ItemError"));
                msgBuilder.Append("\n");
                msgBuilder.Append("\n");
                for (int i = 0; i < uesslessList.Count; ++i)
                {
                    // Each line pairs an item name with the title it requires, under a general
                    // header and a blank line.
                    msgBuilder.Append(SystemTips.GetTipsContent("EquitItem_LWStarLvRequire", uesslessList[i].ItemName, uesslessList[i].TitleName));
                    msgBuilder.Append("\n");
                }
                TipsBoxMgr.ShowOKTipsBox(msgBuilder.ToString(), (CallBKNoData)null);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 初始化魅力礼包数据
        /// </summary>
        /// <param name="dataDic"></param>
        public static void InitPrivilegeData(Dictionary<byte, short> dataDic)
        {
            // Stores the caller's dictionary itself, so UpdatePrivilegeUsedCount changes that same
            // object.
            sPrivilegeInfoDic = dataDic;
        }

        /// <summary>
        /// 设置音移魅力礼包相关数据
        /// </summary>
        /// <param name="privilegeId"></param>
        /// <param name="isRespone"></param>
        public static void SetUsePrivilegeData(byte privilegeId, bool isRespone)
        {
            sUsedPrivilegeId = privilegeId;
            sIsRespone = isRespone;
        }

        /// <summary>
        /// 魅力礼包拥有数量
        /// </summary>
        /// <param name="privilegeID"></param>
        /// <returns></returns>
        public static int GetPrivilegeUsedCount(byte privilegeID)
        {
            short count = 0;
            if (sPrivilegeInfoDic != null)
            {
                // A missing id leaves count at 0.
                sPrivilegeInfoDic.TryGetValue(privilegeID, out count);
            }
            return count;
        }

        public static void UpdatePrivilegeUsedCount()
        {
            if (sPrivilegeInfoDic != null && sPrivilegeInfoDic.ContainsKey(sUsedPrivilegeId))
            {
                // Decrements the count of the privilege last recorded by SetUsePrivilegeData and
                // clamps it at zero. For example, 1 becomes 0, and 0 drops to -1 then is reset to
                // 0. Nothing happens when there is no dictionary or the id is absent.
                sPrivilegeInfoDic[sUsedPrivilegeId] = (short)(sPrivilegeInfoDic[sUsedPrivilegeId] - 1);
                if (sPrivilegeInfoDic[sUsedPrivilegeId] < 0)
                    sPrivilegeInfoDic[sUsedPrivilegeId] = 0;
            }
        }

        /// <summary>
        /// 是否可以升级
        /// </summary>
        /// <returns></returns>
        public static bool IsCanPromote()
        {
            bool canPromote = false;
            // The manager's threshold for the next level. A result of 0 is treated as there being
            // no next level, so the method returns false. For example, level 4 with value 500 and
            // a level-5 threshold of 450 returns true.
            int nextVal = StaticData.LWStarDataMgr.GetCharmValueByCharmLv((byte)(sCharmLevel + 1));
            if (nextVal != 0)
            {
                canPromote = (nextVal <= sCharmValue);
            }
            return canPromote;
        }

        /// <summary>
        /// 魅力值是否足够
        /// </summary>
        /// <param name="charmLv"></param>
        /// <returns></returns>
        public static bool IsCharmValueEnough(byte charmLv)
        {
            // Unlike IsCanPromote there is no zero check, so a level whose threshold comes back as
            // 0 counts as enough.
            return StaticData.LWStarDataMgr.GetCharmValueByCharmLv(charmLv) <= sCharmValue;
        }

        /// <summary>
        /// 是否有魅力礼包
        /// </summary>
        /// <returns></returns>
        public static bool IsHaveUseCount(byte privilegeID)
        {
            return GetPrivilegeUsedCount(privilegeID) > 0;
        }

        /// <summary>
        /// 获得抽奖数据
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static LotteryInfo GetLotteryInfo(byte index)
        {
            // Expects sLotteryInfoList to have been assigned; ClearData sets it to null. Returns
            // the first entry whose LotteryID matches, or null.
            for (int i = 0; i < sLotteryInfoList.Count; ++i)
            {
                if (sLotteryInfoList[i].LotteryID == index)
                    return sLotteryInfoList[i];
            }
            return null;
        }

        /// <summary>
        /// 进入魅力大厅场景
        /// </summary>
        public static void ShowLWStarAllScene()
        {
            SceneSwitchMgr.TrySwitch(new LWStarHallScenSwitch());
            // Marks the full-scene mode that ClearModelData clears and that IEQuitLWStar's scene
            // branch depends on.
            sIsInScene = true;
        }

        public static void ShowLWStarPartScene(UIFlag fromUI)
        {
            // Opens the feature as a UI panel instead of a scene. fromUI travels in the parameter
            // so quitting can return to that UI.
            LWStarParam param = new LWStarParam(false, false, fromUI);
            CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_lwstar, param, fromUI);
        }

        /// <summary>
        /// 退出魅力大厅场景
        /// </summary>
        public static void QuitLWStar(LWStarParam param)
        {
            // The switch manager runs IEQuitLWStar with the same parameter.
            SceneSwitchMgr.TrySwitch(IEQuitLWStar, param);
        }

        /// <summary>
        /// 清理所有数据
        /// </summary>
        public static void ClearData()
        {
            sLotteryInfoList = null;
            sPartyDuration = 0;
            sMusicDuration = 0;
            sDanceDuration = 0;
            // ClearModelData does the per-visit reset, so ClearData covers both sets of fields.
            ClearModelData();
        }

        /// <summary>
        /// 清理模块数据
        /// </summary>
        public static void ClearModelData()
        {
            // Charm level and value, the fame list, sHasGainMedal and lottery data survive this
            // reset.
            sIsInScene = false;
            sIsRespone = false;
            sUsedPrivilegeId = 0;
            sPrivilegeInfoDic = null;
            sExchangeNeedItem = null;
            sHasExchangeList = null;
            s_CurrentGuideStep = ELWStarGuideStep.Max;
            s_IsReviewGuide = false;
        }

        private static IEnumerator IEQuitLWStar(object obj)
        {
            // A missing or wrong-typed parameter only yields once and ends.
            LWStarParam param = obj as LWStarParam;
            if (param != null)
            {
                if (param.IsInScene)
                {
                    SceneBehaviourBase curScene = CommonLogicData.CurrentSceneBehaviour;
                    if (curScene != null)
                    {
                        IScenceType scene = curScene.GetComponent<IScenceType>();
                        if (scene != null)
                        {
                            // The scene is released and the module data cleared before the return
                            // to the world starts. The BackToWorld enumerator is then stepped
                            // here, yielding one frame per step.
                            scene.OnReleaseScene();
                            ClearModelData();
                            IEnumerator itor = CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_world, new BackToWorldData());
                            while (itor.MoveNext()) yield return null;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("LWStar.QuitLWStar scence can not be null");
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("LWStar.QuitLWStar curScene can not be null");
                    }
                }
                else
                {
                    UIFlag fromUI = param.FromUI;
                    // In panel mode an Invalid origin just hides the LWStar UI; otherwise the
                    // origin UI is shown again.
                    if (fromUI == UIFlag.Invalid)
                    {
                        CommonLogicData.UnityLogic.HideUI(UIFlag.ui_lwstar);
                    }
                    else
                    {
                        CommonLogicData.UnityLogic.ShowUISync(fromUI, null,UIFlag.ui_lwstar);
                    }
                }
            }
            else
            {
                yield return null;
            }
        }
    }
}
