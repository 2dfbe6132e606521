/*
 * Keeps the client-side state of the star show feature in static fields. The server fills it
 * through the Serialize methods, and the UI reads it back through properties and getters. Friend
 * records sit in a dictionary keyed by friend id, and UpdateMomentList keeps a list of moment
 * friend ids in step with it. The player's own announcements are held twice, as a list in server
 * order and as a dictionary keyed by string id, and both are rebuilt or trimmed together.
 * RefreshCanAwardTime and RefreshInvitedValidTimeMax register OnTipsChange with the update manager
 * for their target times, and registered listeners then receive the current HasTips value. A guide
 * walks through the StarShowGuideStep values in enum order, and ClearAllData drops the cached
 * server data between sessions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.ObjectPosition;

namespace PrideLor.Client.Logic.StarShow
{
    /// <summary>
    /// Every member is static, so one copy of this state is shared by all callers until
    /// ClearAllData or ClearSceneData resets parts of it.
    /// </summary>
    public class StarShowData
    {
        #region static private data
        /// <summary>
        /// Shown in place of a model level by GetFriendModelLevelById when the friend is offline or
        /// has no star show record.
        /// </summary>
        const string c_StrDefaultLevel = "**";
        /// <summary>
        /// Item id from SerializeStaticData; GetPassportCount, HasPassport and the cost checks
        /// count the player's items by this id, so they read 0 before the static data arrives.
        /// </summary>
        private static uint s_PassportId = 0;
        private static uint s_FriendShipCardId = 0;
        private static byte s_CurModelLevel = 0;
        /// <summary>
        /// A percentage applied to a friend's privity in GetTerminatePunishmentTips; with rate 20
        /// and privity 150 the tip shows (20 * 150) / 100 = 30.
        /// </summary>
        private static byte s_nTermiPunishmentRate = 0;

        /// <summary>
        /// Keys come from GetConditionKey as the condition type name followed by the level digits;
        /// for example, Announce at level 2 is stored under "Announce2". A missing key reads as 0
        /// in GetValueByCondition.
        /// </summary>
        private static Dictionary<string, uint> s_ConditionValueDic = null;

        private static StarShowOfficeAnnounce s_OfficeInfo = null;

        /// <summary>
        /// Holds the same announcement objects as s_MyInfoDic, but in server order. RemoveMyAnn
        /// removes an entry from both, so the two stay matched apart from entries rejected for an
        /// empty or duplicate id.
        /// </summary>
        private static List<StarShowMyAnnounceInfo> s_MyInfoList = null;
        private static Dictionary<string, StarShowMyAnnounceInfo> s_MyInfoDic = null;

        /// <summary>
        /// Null until SerializeAllFriendInfo creates it. Until then, UpdateFriendInfo stores
        /// nothing, while AddEmptyFriend and the inline record creation write to it directly.
        /// </summary>
        private static Dictionary<uint, StarShowFriendInfo> s_FriendInfoDic = null;

        /// <summary>
        /// Cloth positions offered by the outfit picker; they come from the server in
        /// SerializeStaticData and are copied into the picker parameters by ShowChooseCloth.
        /// </summary>
        private static ItemCloth_Type[] s_ClothTypeArr = null;
        /// <summary>
        /// The cap on moment friends; IsMomentFull compares CurMomentCount against it, and a full
        /// list makes every invite check fail.
        /// </summary>
        private static byte s_MaxMementCount = 0;

        /// <summary>
        /// Set as soon as ShowAllStarShow starts the scene switch, and cleared by ClearSceneData
        /// when IEQuitStarShow releases the scene.
        /// </summary>
        private static bool s_IsInScene = false;

        private static StarShowHeadlineInfo s_HeadlineInfo = null;

        private static uint s_MedalId = 0;

        /// <summary>
        /// The model slot reserved by RemoveMainPlayer; MoveBackMainPlayer hands this same position
        /// back to ObjectPositionData.
        /// </summary>
        private static Vector3 s_RegistPos = Vector3.zero;
        /// <summary>
        /// Set when a headline update moves from Voting to SigningUp. It then forces
        /// HideHeadlinePlayer to true and the NextSeason loading tip until ClearSceneData or
        /// ClearAllData resets it.
        /// </summary>
        private static bool s_IsNextSeason = false;

        /// <summary>
        /// A friend's privity must be strictly greater than this before
        /// GetStarShowFriendCanInviteById allows an invite.
        /// </summary>
        private static int s_nMinInvitePrivity = 0;
        /// <summary>
        /// Ids of friends currently flagged as moment friends; UpdateMomentList keeps each id at
        /// most once, so Count is the number of moment friends.
        /// </summary>
        private static List<uint> s_MomentFriendIdList = null;


        /// <summary>
        /// None means no guide is running; the guide methods compare this against positions in
        /// SortedGuideStep.
        /// </summary>
        private static StarShowGuideStep s_CurGuideStep = StarShowGuideStep.None;

        private static FriendInfo s_GuideNPC = null;
        /// <summary>
        /// The unix time at which the earliest own announcement finishes; 0 means none is pending,
        /// which CanAward treats as nothing to award.
        /// </summary>
        private static uint s_CanAwardTime = 0;
        /// <summary>
        /// The latest invite expiry among friends that are not yet moment friends. It is only
        /// raised by RefreshInvitedValidTimeMax and is recomputed from scratch by
        /// SetFriendUnInvited.
        /// </summary>
        private static uint s_InvitedValidTimeMax = 0;
        /// <summary>
        /// True while any friend record has m_CanReceive set. UpdateFriendInfo can raise it,
        /// RefreshCanReceive recomputes it, and the receive-all and daily-refresh paths clear it.
        /// </summary>
        private static bool s_CanReceive = false;
        private static bool s_HasTips = false;

        /// <summary>
        /// A multicast delegate; RegistOnChangeTips and UnRegistOnChangeTips add and remove
        /// listeners, and OnTipsChange invokes them all with the current HasTips.
        /// </summary>
        private static Callback<bool> s_OnTipsChange = null;
        private static List<StarShowGuideStep> s_SortedGuideStep = null;

        private static FriendInfo sFriendInfoMe = null;

        /// <summary>
        /// Rank rewards keyed by rank index; SerializeRankRewardInfo stores a sorted copy of the
        /// keys in s_RankIndexList alongside it.
        /// </summary>
        private static IDictionary<uint, PrideLor.Client.Common.IStarShowRankInfo> s_RankInfoDic = null;
        private static IList<uint> s_RankIndexList = null;
        private static uint s_refreshTimeActivity = 0;
        #endregion

        /// <summary>
        /// A tie-breaker that SortFriendInfo calls by role id once star state, fit degree and
        /// online state are all equal.
        /// </summary>
        private delegate int OtherSort(uint xId, uint yId);

        #region static public prop
        public static bool HasFreeRefresh
        {
            get
            {
                if (s_OfficeInfo == null)
                {
                    return false;
                }

                return s_OfficeInfo.m_HasFreeRefresh;
            }
        }

        /// <summary>
        /// The guard keeps the uint subtraction from wrapping: with an end time of 1000 and a
        /// current time of 1200 this returns 0, not a huge number.
        /// </summary>
        public static uint VarietyRefreshCountDown
        {
            get
            {
                if (s_OfficeInfo != null && s_OfficeInfo.m_nRefreshEndTime > GameUnixTime.Now)
                {
                    return s_OfficeInfo.m_nRefreshEndTime - GameUnixTime.Now;
                }

                return 0;
            }
        }

        /// <summary>
        /// The setter does nothing while no headline info has been received.
        /// </summary>
        public static ushort RewardCount
        {
            get
            {
                if (s_HeadlineInfo != null)
                {
                    return s_HeadlineInfo.m_nRewardCount;
                }

                return 0;
            }
            set
            {
                if (s_HeadlineInfo != null)
                {
                    s_HeadlineInfo.m_nRewardCount = value;
                }
            }
        }

        /// <summary>
        /// Returns the stored list itself, sorted in ascending order of rank index.
        /// </summary>
        public static IList<uint> RankIndexList
        {
            get
            {
                return s_RankIndexList;
            }
        }
        #endregion

        #region static public function

        /// <summary>
        /// Registered with the update manager for award and invite times, so listeners are told
        /// when HasTips may have changed without any new server message.
        /// </summary>
        private static void OnTipsChange()
        {
            if (s_OnTipsChange != null)
            {
                s_OnTipsChange(HasTips);
            }
        }

        public static bool HasTips
        {
            get
            {
                // True if anything is waiting: a friend reward to receive, a finished announcement
                // to claim, or an invite that has not yet expired.
                return s_CanReceive ||
                       CanAward ||
                       HasInvited;
            }
        }

        public static bool CanAward
        {
            get
            {
                // The zero check matters because RefreshCanAwardTime sets 0 when there are no
                // announcements, and 0 would otherwise always be reached.
                return s_CanAwardTime != 0 &&
                       GameUnixTime.Now >= s_CanAwardTime;
            }
        }

        public static bool HasInvited
        {
            get
            {
                // With no pending invite the max is 0, so this is false whenever the clock is
                // above 0.
                return s_InvitedValidTimeMax >= GameUnixTime.Now;
            }
        }

        public static bool CanReceive
        {
            get
            {
                return s_CanReceive;
            }
        }

        public static FriendInfo GuideNPC
        {
            get
            {
                // Role id 0 makes GetRareRateById return 0 for this NPC and makes GetFriendCount
                // skip it when counting friendship cards.
                if (s_GuideNPC == null)
                {
                    s_GuideNPC = new FriendInfo();
                    s_GuideNPC.m_nRoleID = 0;
                    s_GuideNPC.m_nSex = (byte)Sex_Type.Female;
                    s_GuideNPC.m_strRoleName = SystemTips.GetTipsContent("Guide_NpcName");
                }

                return s_GuideNPC;
            }
        }

        public static StarShowGuideStep CurGuideStep
        {
            get
            {
                return s_CurGuideStep;
            }
        }

        public static byte MaxExcuteCount
        {
            get
            {
                byte result = 0;

                // The base allowance comes from the office info, and VIP privilege adds its bonus
                // on top. For example, a base of 3 and a VIP bonus of 2 gives 5; with no office
                // info, only the VIP bonus counts.
                if (s_OfficeInfo != null)
                {
                    result = s_OfficeInfo.m_nMaxExcuteCount;
                }

                VIPData vip = VIPData.Instance;

                if (vip != null)
                {
                    CVIPInfo vipInfo = vip.VIPInfo;

                    if (vipInfo != null && vipInfo.m_bValid)
                    {
                        CVIPPrivilegeInfo vipPriv = vip.GetVIPPrivilegeInfoByLevel(vipInfo.m_nLevel);

                        if (vipPriv != null)
                        {
                            result += vipPriv.m_nStarShowExecuteCount;
                        }
                    }
                }

                return result;
            }
        }

        public static byte CurExcuteCount
        {
            get
            {
                if (s_OfficeInfo != null)
                {
                    return s_OfficeInfo.m_nExecutingCount;
                }

                return 0;
            }
            // Ignored while no office info is cached; SerializeExecute and RemoveMyAnn step this
            // through the getter and setter, so they have no effect in that case either.
            set
            {
                if (s_OfficeInfo != null)
                {
                    s_OfficeInfo.m_nExecutingCount = value;
                }
            }
        }

        public static bool InScene
        {
            get
            {
                return s_IsInScene;
            }
        }

        public static ItemCloth_Type[] ClothTypeArr
        {
            get
            {
                return s_ClothTypeArr;
            }
        }

        public static StarShowState State
        {
            get
            {
                return (s_HeadlineInfo == null) ? StarShowState.None : s_HeadlineInfo.m_nState;
            }
        }

        public static bool HasSignUp
        {
            get
            {
                return (s_HeadlineInfo == null) ? false : s_HeadlineInfo.m_HasSignUp;
            }
        }
                
        public static uint Deadline
        {
            get
            {
                return (s_HeadlineInfo == null) ? 0 : s_HeadlineInfo.m_nDeadline;
            }
        }
        public static uint SignupCount
        {
            get
            {
                return (s_HeadlineInfo == null) ? 0 : s_HeadlineInfo.m_nSignupCount;
            }
        }
        public static Dictionary<Sex_Type, List<StarShowHeadlineRole>> HeadLineRoleDic
        {
            get
            {
                return (s_HeadlineInfo == null) ? null : s_HeadlineInfo.m_HeadLineRoleDic;
            }
        }

        public static bool HeadlineClose
        {
            get
            {
                // The headline counts as closed when there is no info, the state is None, or no
                // deadline is set.
                return (s_HeadlineInfo == null) ||
                       (s_HeadlineInfo.m_nState == StarShowState.None) ||
                       (s_HeadlineInfo.m_nDeadline == 0);
            }
        }

        public static bool HideHeadlinePlayer
        {
            get
            {
                // A season rollover hides the headline players, whatever the current headline data
                // says.
                if (s_IsNextSeason)
                {
                    return true;
                }

                return (s_HeadlineInfo == null) ||
                       (s_HeadlineInfo.m_IsLoading) ||
                       (s_HeadlineInfo.m_nHeadlineCount <= 0) ||
                       HeadlineClose;
            }
        }

        public static int CountDown
        {
            get
            {
                if (s_HeadlineInfo != null)
                {
                    // The uint difference is cast to int, so once the deadline has passed the
                    // count comes out negative; for example, a deadline of 100 at time 130 gives
                    // -30.
                    return (int)(s_HeadlineInfo.m_nDeadline - GameUnixTime.Now);
                }

                return 0;
            }
        }

        public static byte CurModelLevel
        {
            get
            {
                return s_CurModelLevel;
            }
        }

        public static byte ModelUpLevel
        {
            get
            {
                // The next model level, capped at the table maximum; at level 5 with a maximum of
                // 5 this stays 5.
                byte result = s_CurModelLevel;
                if (s_CurModelLevel < StaticData.StarShowDataMgr.MaxLevel)
                {
                    result++;
                }

                return result;
            }
        }

        public static int CurMomentCount
        {
            get
            {
                return (s_MomentFriendIdList != null) ? s_MomentFriendIdList.Count : 0;
            }
        }
        public static byte MaxMementCount
        {
            get
            {
                return s_MaxMementCount;
            }
        }
        private static bool IsMomentFull
        {
            get
            {
                return CurMomentCount >= MaxMementCount;
            }
        }

        /// <summary>
        /// Reserves a model slot and moves the main player there; the slot is kept in s_RegistPos
        /// so MoveBackMainPlayer can release it.
        /// </summary>
        public static void RemoveMainPlayer()
        {
            // The slot is reserved even when there is no main player, and MoveBackMainPlayer only
            // releases it when a player exists.
            s_RegistPos = ObjectPositionData.RegistModelPosition();
            PlayerBase player = CommonLogicData.MainPlayer;

            if (player != null)
            {
                player.transform.position = s_RegistPos;
            }
        }

        public static void MoveBackMainPlayer()
        {
            PlayerBase player = CommonLogicData.MainPlayer;

            if (player != null)
            {
                ObjectPositionData.UnRegistModelPosition(s_RegistPos);
                // The player goes back to the origin rather than to its earlier position, which is
                // not stored.
                player.transform.position = Vector3.zero;
            }
        }

        /// <summary>
        /// Opens the outfit picker preset with either a saved outfit or the player's default
        /// equipment for each cloth position; saving goes through
        /// StarShowMsgSender.SendSaveClothMgr, and the theme rides along as OtherData.
        /// </summary>
        public static void ShowChooseCloth(string theme, List<ClothGroupItemInfo> clothList)
        {
            ItemBagPickParam info = new ItemBagPickParam();
            info.m_UIFrom = UIFlag.ui_starshow;
            info.m_SaveCallBack = StarShowMsgSender.SendSaveClothMgr;
            info.m_ClothTypeArr = ClothTypeArr;

            if(clothList != null)
            {
                info.m_DefaultShow = ParseClothDic(clothList);
            }
            else
            {
                info.m_DefaultShow = new Dictionary<ItemCloth_Type, uint>();
                CEquipItem equip = null;
                // This branch reads ClothTypeArr and MainPlayer directly, so it needs the static
                // data to have arrived and a main player to exist.
                for (int i = 0; i < info.m_ClothTypeArr.Length; i++)
                {
                    equip = CommonLogicData.MainPlayer.RoleItem.GetDefaultEquip(info.m_ClothTypeArr[i]);

                    if (equip != null)
                    {
                        info.m_DefaultShow.Add((ItemCloth_Type)equip.ItemInfo.GetClothPos(), equip.ItemInfo.m_nType);
                    }
                }
            }
            info.m_OtherData = theme;
            CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_itembagpick, info);
        }

        /// <summary>
        /// Maps each cloth type to one item id. Null entries are skipped, and when two entries
        /// share a type the first one wins; for example, two type 3 items keep the earlier id.
        /// </summary>
        private static Dictionary<ItemCloth_Type, uint> ParseClothDic(List<ClothGroupItemInfo> clothList)
        {
            Dictionary<ItemCloth_Type, uint> result = null;

            if(clothList != null)
            {
                result = new Dictionary<ItemCloth_Type, uint>();
                ClothGroupItemInfo itemInfo = null;
                ItemCloth_Type itemCloth_Type = ItemCloth_Type.ItemCloth_Type_Begin;
                for (int i = 0; i < clothList.Count; i++)
                {
                    itemInfo = clothList[i];
                    
                    if(itemInfo != null)
                    {                        
                        itemCloth_Type = (ItemCloth_Type)itemInfo.m_nType;

                        if (!result.ContainsKey(itemCloth_Type))
                        {
                            result.Add(itemCloth_Type, itemInfo.m_nItemID);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Called between sessions. The guide NPC and the player's FriendInfo are dropped too, so
        /// they are rebuilt with fresh values on next use.
        /// </summary>
        public static void ClearAllData()
        {
            s_RegistPos = Vector3.zero;
            s_PassportId = 0;
            s_FriendShipCardId = 0;
            s_CurModelLevel = 0;
            s_ConditionValueDic = null;

            s_OfficeInfo = null;
            s_MyInfoList = null;
            s_MyInfoDic = null;
            s_FriendInfoDic = null;
            s_ClothTypeArr = null;
            s_MaxMementCount = 0;
            s_IsInScene = false;

            s_HeadlineInfo = null;

            s_MedalId = 0;
            s_IsNextSeason = false;

            s_nMinInvitePrivity = 0;
            s_MomentFriendIdList = null;

            s_CurGuideStep = StarShowGuideStep.None;

            s_GuideNPC = null;
            s_SortedGuideStep = null;

            sFriendInfoMe = null;
            s_RankInfoDic = null;
            s_RankIndexList = null;
        }

        /// <summary>
        /// Only the scene-bound state is reset here; cached friend and announcement data survive
        /// leaving the scene.
        /// </summary>
        private static void ClearSceneData()
        {
            s_IsInScene = false;
            s_IsNextSeason = false;
            s_RankInfoDic = null;
            s_RankIndexList = null;
        }

        /// <summary>
        /// SceneSwitchMgr runs IEQuitStarShow with the given param as its argument.
        /// </summary>
        public static void QuitStarShow(StarShowParam param)
        {
            SceneSwitchMgr.TrySwitch(new CallbackReturn<IEnumerator, object>(IEQuitStarShow), param);
        }

        /// <summary>
        /// In scene mode, releases the scene, clears the scene state and walks back to the world
        /// UI; in panel mode, returns to the UI recorded in the param. A param of the wrong type
        /// does nothing.
        /// </summary>
        public static IEnumerator IEQuitStarShow(object obj)
        {
            StarShowParam param = obj as StarShowParam;


            if (param != null)
            {
                if (param.m_IsShowScene)
                {
                    SceneBehaviourBase curScene = CommonLogicData.CurrentSceneBehaviour;

                    if (curScene != null)
                    {
                        IScenceType iscence = curScene.GetComponent<IScenceType>();

                        if (iscence != null)
                        {
                            // The scene is released before its data is cleared and before the
                            // world is loaded.
                            iscence.OnReleaseScene();
                            ClearSceneData();
                            IEnumerator itor = CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_world, new BackToWorldData());

                            // Drives the BackToWorld iterator by hand, yielding one frame for each
                            // step so the switch spans frames.
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                        else
                        {
                            Debug.LogError("StarShowData.QuitStarShow iscence can not be null");
                        }
                    }
                    else
                    {
                        Debug.LogError("StarShowData.QuitStarShow curScene can not be null");
                    }
                }
                else
                {
                    UIFlag backUI = param.m_FromUI;

                    // ui_none means there is no source panel to go back to, so the star show panel
                    // is simply hidden.
                    if(backUI == UIFlag.ui_none)
                    {
                        CommonLogicData.UnityLogic.HideUI(UIFlag.ui_starshow);
                    }
                    else
                    {
                        CommonLogicData.UnityLogic.ShowUISync(backUI, null, UIFlag.ui_starshow);   
                    }
                }
            }
        }

        /// <summary>
        /// The flag is set as soon as TrySwitch returns, not when the scene has finished loading.
        /// </summary>
        public static void ShowAllStarShow()
        {
            SceneSwitchMgr.TrySwitch(new StarShowSceneSwitch());
            s_IsInScene = true;
        }

        /// <summary>
        /// Opens the panel without loading the scene. The param records the source UI so that
        /// IEQuitStarShow takes the panel path and returns there.
        /// </summary>
        public static void ShowBreifStarShow(UIFlag fromUI)
        {
            StarShowParam param = new StarShowParam();
            param.m_IsShowScene = false;
            param.m_FromUI = fromUI;
            CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_starshow, fromUI, param, fromUI);
        }
        public static uint GetPassportCount()
        {
            // The total count of the passport item, under the id set by SerializeStaticData.
            return CommonLogic.GetAllItemTotalCount(s_PassportId);
        }

        public static uint GetMedalCount()
        {
            return CommonLogic.GetAllItemTotalCount(s_MedalId);
        }

        public static uint GetFriendShipCardCount()
        {
            return CommonLogic.GetAllItemTotalCount(s_FriendShipCardId);
        }

        /// <summary>
        /// Returns null when the static table has no entry for the level.
        /// </summary>
        public static string GetHonourByLevel(byte level)
        {
            string result = null;
            CStarShowLevelInfo info = StaticData.StarShowDataMgr.GetLevelInfoByLevel(level);

            if (info != null)
            {
                result = info.Honour;
            }

            return result;
        }
        public static uint GetValueByCondition(StarShowConditionType type, byte level)
        {
            string key = GetConditionKey(type, level);

            if (s_ConditionValueDic != null && s_ConditionValueDic.ContainsKey(key))
            {
                return s_ConditionValueDic[key];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Lists only the gifts the player holds at least one of; returns null when the static data
        /// has no gift list, and an empty list when none are held.
        /// </summary>
        public static List<ItemBriefInfo> GetAllGift()
        {
            List<ItemBriefInfo> result = null;

            uint[] idArr = StaticData.StarShowDataMgr.GetAllGift();
            if (idArr != null)
            {
                result = new List<ItemBriefInfo>();
                uint id = 0;
                ushort count = 0;
                
                for (int i = 0; i < idArr.Length; i++)
                {
                    id = idArr[i];
                    count = (ushort)CommonLogic.GetAllItemTotalCount(id);

                    if (id > 0 && count > 0)
                    {
                        result.Add(new ItemBriefInfo(id, count, 0));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sums each member's rare rate by model level, plus the star bonus for members who are
        /// stars, not locked, and at or above addOnStarLevel. For example, rates of 5 and 3 plus
        /// one qualifying star worth 10 give 18.
        /// </summary>
        public static int GetAllRareRate(List<FriendInfo> friendList, StarShowAnnType type, int addOnStarLevel)
        {
            int result = 0;

            if (friendList != null)
            {
                FriendInfo info = null;
                for (int i = 0; i < friendList.Count; i++)
                {
                    info = friendList[i];

                    if (info != null)
                    {
                        result += GetRareRateById(info.m_nRoleID, type);

                        if (info.m_IsStar &&
                            info.m_StarLockedDegree == 0 &&
                            info.m_FitDegree >= addOnStarLevel)
                        {
                            result += (int)FriendStarData.GetStarDegreeCondition(addOnStarLevel).m_Effect;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the member picker list: friends that are neither busy nor out of executions,
        /// sorted, then the player on top unless already executing, then the guide NPC above
        /// everything in guide announcements.
        /// </summary>
        public static List<FriendInfo> GetFilteredFriend(StarShowOfficeAnnounceInfo announceInfo)
        {
            List<FriendInfo> result = new List<FriendInfo>();
            result.AddRange(FriendData.m_FriendList);
            result.RemoveAll(IsUnExcuteFriend);
            result.Sort(SortFileredInfo);

            if (s_OfficeInfo != null && !s_OfficeInfo.s_IsExcutingSelf)
            {
                result.Insert(0, FriendInfoMe);
            }

            if(announceInfo != null && announceInfo.m_IsGuide)
            {
                // Inserted after the player, so a guide list reads NPC, player, then friends.
                result.Insert(0, GuideNPC);
            }

            return result;
        }

        /// <summary>
        /// Predicate for RemoveAll. Null entries are removed, and friends with no star show record
        /// are kept, since nothing marks them busy.
        /// </summary>
        private static bool IsUnExcuteFriend(FriendInfo info)
        {
            if (info != null)
            {
                StarShowFriendInfo starshowInfo = GetStarShowFriendInfoById(info.m_nRoleID);

                if (starshowInfo != null)
                {
                    return starshowInfo.m_IsExcuding || !starshowInfo.m_HasExcuteCount;
                }
                else
                {
                    return false;
                }               
            }

            return true;
        }

        public static StarShowOfficeAnnounce TryGetOfficeInfo()
        {
            // Returns the cache as it stands. When it is empty, a request is sent and null is
            // returned, and the data arrives later through SerializeOfficeInfo.
            StarShowOfficeAnnounce result = s_OfficeInfo;

            if (result == null)
            {
                StarShowMsgSender.SendOfficeInfoMsg();
            }

            return result;
        }

        public static List<StarShowMyAnnounceInfo> TryGetMyInfo()
        {
            return s_MyInfoList;
        }

        public static List<FriendInfo> GetFriendInfoList()
        {
            List<FriendInfo> result = new List<FriendInfo>();

            if (FriendData.m_FriendList != null)
            {
                result.AddRange(FriendData.m_FriendList);
            }

            // Sorted with the moment tie-breaker, so within equal star, fit and online state,
            // moment friends come first and then the higher privity.
            result.Sort(SortMomentInfo);

            return result;
        }

        public static void SerializeLevel(byte level)
        {
            s_CurModelLevel = level;
        }

        public static void SerializeCanAwardTime(uint time)
        {
            s_CanAwardTime = time;
        }

        /// <summary>
        /// Array positions become levels: arr[2] = 7 is stored under the Announce key for level 2,
        /// and varietyAnnArr under VarietyAnn in the same way.
        /// </summary>
        public static void SerializeFinishAnnounce(int[] arr, int[] varietyAnnArr)
        {
            if (arr != null)
            {
                for (byte i = 0; i < arr.Length; i++)
                {
                    AddConditionValue(StarShowConditionType.Announce, i, CommonFunc.Int2UInt(arr[i]));
                }
            }

            if (varietyAnnArr != null)
            {
                for (byte i = 0; i < varietyAnnArr.Length; i++)
                {
                    AddConditionValue(StarShowConditionType.VarietyAnn, i, CommonFunc.Int2UInt(varietyAnnArr[i]));
                }
            }
        }

        public static void SerializeFashionValue(uint value)
        {
            AddConditionValue(StarShowConditionType.Fashion, 0, value);
        }

        public static void SerializeOfficeInfo(StarShowOfficeAnnounce starShowGetAnnounceInfo)
        {
            s_OfficeInfo = starShowGetAnnounceInfo;
        }

        /// <summary>
        /// Replaces the friend's record, syncs moment membership, and may raise the receive flag
        /// (it never lowers it here). For friends who are not yet moment friends, it may also
        /// extend the invite expiry.
        /// </summary>
        public static void UpdateFriendInfo(StarShowFriendInfo info)
        {
            if (info != null)
            {
                uint friendId = info.m_nFriendId;

                if (s_FriendInfoDic != null)
                {
                    if (s_FriendInfoDic.ContainsKey(friendId))
                    {
                        s_FriendInfoDic[friendId] = info;
                    }
                    else
                    {
                        s_FriendInfoDic.Add(friendId, info);
                    }
                }

                UpdateMomentList(friendId, info.m_IsMement);

                if (info.m_CanReceive)
                {
                    s_CanReceive = true;
                }

                if (!info.m_IsMement)
                {
                    RefreshInvitedValidTimeMax(info.m_InvitedValidTime);
                }
            }
        }

        /// <summary>
        /// Keeps the id list free of duplicates by adding only missing ids and removing only
        /// present ones; it does nothing before SerializeAllFriendInfo creates the list.
        /// </summary>
        private static void UpdateMomentList(uint id, bool isMoment)
        {
            if (s_MomentFriendIdList != null)
            {
                if (s_MomentFriendIdList.Contains(id))
                {
                    if (!isMoment)
                    {
                        s_MomentFriendIdList.Remove(id);
                    }
                }
                else
                {
                    if (isMoment)
                    {
                        s_MomentFriendIdList.Add(id);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the dictionary on first use and overwrites any earlier value for the same type
        /// and level.
        /// </summary>
        private static void AddConditionValue(StarShowConditionType type, byte level, uint value)
        {
            if (s_ConditionValueDic == null)
            {
                s_ConditionValueDic = new Dictionary<string, uint>();
            }

            string key = GetConditionKey(type, level);

            if (s_ConditionValueDic.ContainsKey(key))
            {
                s_ConditionValueDic[key] = value;
            }
            else
            {
                s_ConditionValueDic.Add(key, value);
            }
        }

        private static string GetConditionKey(StarShowConditionType type, byte level)
        {
            // The level is appended as decimal digits after the enum name, so Fashion at level 0
            // gives "Fashion0".
            return type.ToString() + level.ToString();
        }

        /// <summary>
        /// Chooses the level whose rate applies: id 0 (the guide NPC) gives 0 outright, the player
        /// uses their own level, an online friend with a record uses that record's level, and
        /// anyone else falls back to level 1.
        /// </summary>
        private static int GetRareRateById(uint id, StarShowAnnType type)
        {
            byte level = 1;

            if (id == 0)
            {
                return 0;
            }
            else if (id == CommonLogicData.MainPlayerID)
            {
                level = s_CurModelLevel;
            }
            else if (s_FriendInfoDic != null &&
                     s_FriendInfoDic.ContainsKey(id) &&
                     FriendData.IsFriendOnline(id))
            {
                StarShowFriendInfo info = s_FriendInfoDic[id];

                if (info != null)
                {
                    level = info.m_nModelLevel;
                }                
            }

            CStarShowDataMgr dataMgr = StaticData.StarShowDataMgr;

            if (dataMgr != null)
            {
                return dataMgr.GetRareRateByLevel(level, type);
            }

            return 0;
        }

        public static StarShowFriendInfo GetStarShowFriendInfoById(uint id)
        {
            return (s_FriendInfoDic != null && s_FriendInfoDic.ContainsKey(id)) ? s_FriendInfoDic[id] : null;
        }

        /// <summary>
        /// Recomputes the flag from scratch, stopping at the first friend that can receive; records
        /// are read without a null check.
        /// </summary>
        private static void RefreshCanReceive()
        {
            if (s_FriendInfoDic != null)
            {
                foreach (uint id in s_FriendInfoDic.Keys)
                {
                    if (s_FriendInfoDic[id].m_CanReceive)
                    {
                        s_CanReceive = true;
                        return;
                    }
                }
            }

            s_CanReceive = false;
        }

        public static bool IsMomentFriend(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);

            return (info == null) ? false : info.m_IsMement;
        }

        public static bool GetStarShowFriendCanReceiveById(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);

            return (info == null) ? false : info.m_CanReceive;
        }

        /// <summary>
        /// Detects invite expiry on read. With a valid time of 500 at time 600, the invite is
        /// cleared, onChangeCb runs and false is returned; a valid time of 0 means never invited.
        /// </summary>
        public static bool GetStarShowFriendHasInvitedById(uint id, Callback onChangeCb)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            if (info == null)
            {
                return false;
            }

            if (info.m_InvitedValidTime > 0 && GameUnixTime.Now > info.m_InvitedValidTime)
            {
                SetFriendUnInvited(info);

                if (onChangeCb != null)
                {
                    onChangeCb();
                }

                return false;
            }

            return info.m_InvitedValidTime != 0;
        }

        private static byte GetStarShowFriendModelLevelById(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);

            // Falls back to level 1 for friends without a record, the same default GetRareRateById
            // uses.
            return (info == null) ? (byte)1 : info.m_nModelLevel;
        }

        private static int SortMomentInfo(FriendInfo x, FriendInfo y)
        {
            return SortFriendInfo(x, y, SortMomentFriendInfo);
        }   
             
        /// <summary>
        /// Shared ordering: nulls first, then stars before non-stars, higher fit degree first,
        /// online before offline, and finally the supplied tie-breaker by role id.
        /// </summary>
        private static int SortFriendInfo(FriendInfo x, FriendInfo y, OtherSort otherSort)
        {
            if (y == null)
            {
                return 1;
            }

            if (x == null)
            {
                return -1;
            }

            bool starState = x.m_IsStar;

            if (starState == y.m_IsStar)
            {
                if (x.m_FitDegree == y.m_FitDegree)
                {
                    bool lineState = x.IsOnLine;

                    if (lineState == y.IsOnLine)
                    {
                        if (otherSort != null)
                        {
                            return otherSort(x.m_nRoleID, y.m_nRoleID);
                        }

                        return 0;
                    }
                    else
                    {
                        if (lineState)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }
                else
                {
                    // Arguments are reversed so the higher fit degree sorts first.
                    return y.m_FitDegree.CompareTo(x.m_FitDegree);
                }
            }
            else
            {
                if (starState)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Moment friends come before others; within the same group, the higher privity comes
        /// first.
        /// </summary>
        private static int SortMomentFriendInfo(uint xId, uint yId)
        {
            bool xIsMoment = IsMomentFriend(xId);

            if (xIsMoment == IsMomentFriend(yId))
            {
                return GetMomentFriendPrivity(yId).CompareTo(GetMomentFriendPrivity(xId));
            }
            else
            {
                if (xIsMoment)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }

        private static int GetMomentFriendPrivity(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);

            return (info == null) ? 0 : info.m_nPrivity;
        }

        private static int SortFileredInfo(FriendInfo x, FriendInfo y)
        {
            return SortFriendInfo(x, y, SortFilteredFriendInfo);
        }

        /// <summary>
        /// Higher model level first; equal levels fall back to ascending role id, which gives a
        /// stable, deterministic order.
        /// </summary>
        private static int SortFilteredFriendInfo(uint xId, uint yId)
        {
            byte xlevel = GetStarShowFriendModelLevelById(xId);
            byte ylevel = GetStarShowFriendModelLevelById(yId);

            if (xlevel == ylevel)
            {
                return xId.CompareTo(yId);
            }
            else
            {
                return -xlevel.CompareTo(ylevel);
            }
        }

        /// <summary>
        /// Replaces all friend records and the moment list from a full sync. If ids repeat, the
        /// first record is kept, though every entry still updates moment and invite state.
        /// </summary>
        public static void SerializeAllFriendInfo(List<StarShowFriendInfo> list)
        {
            if (s_FriendInfoDic == null)
            {
                s_FriendInfoDic = new Dictionary<uint, StarShowFriendInfo>();
            }
            else
            {
                s_FriendInfoDic.Clear();
            }

            if (s_MomentFriendIdList == null)
            {
                s_MomentFriendIdList = new List<uint>();
            }
            else
            {
                s_MomentFriendIdList.Clear();
            }

            if (list != null)
            {
                StarShowFriendInfo info = null;
                for (int i = 0; i < list.Count; i++)
                {
                    info = list[i];
                    if (info != null)
                    {
                        if (!s_FriendInfoDic.ContainsKey(info.m_nFriendId))
                        {
                            s_FriendInfoDic.Add(info.m_nFriendId, info);
                        }
                        
                        UpdateMomentList(info.m_nFriendId, info.m_IsMement);

                        if (!info.m_IsMement)
                        {
                            RefreshInvitedValidTimeMax(info.m_InvitedValidTime);
                        }
                    }                    
                }

                // Runs only when a list came in; a null list empties the records but leaves the
                // receive flag as it was.
                RefreshCanReceive();
            }
        }

        /// <summary>
        /// Built once from the main player id and sex and then reused; ClearAllData drops it so a
        /// later session picks up the new player.
        /// </summary>
        private static FriendInfo FriendInfoMe
        {
            get
            {
                if (sFriendInfoMe == null)
                {
                    uint id = CommonLogicData.MainPlayerID;
                    sFriendInfoMe = new FriendInfo();
                    sFriendInfoMe.m_nRoleID = id;
                    sFriendInfoMe.m_nSex = (byte)(CommonLogic.GetMainPlayerSexType());                   
                }

                return sFriendInfoMe;
            }
        }

        /// <summary>
        /// Applies a started execution: one more running, the office announcement at index removed,
        /// and each participant marked busy with the server's remaining-count flag. The player's
        /// own id instead sets s_IsExcutingSelf, which drops the player from GetFilteredFriend.
        /// </summary>
        public static void SerializeExecute(ushort index, Dictionary<uint, bool> friendHasCountDic)
        {
            CurExcuteCount++;

            if (s_OfficeInfo != null)
            {
                s_OfficeInfo.RemoveAnnounce(index);
            }

            if (friendHasCountDic != null)
            {
                StarShowFriendInfo info = null;

                foreach (uint id in friendHasCountDic.Keys)
                {
                    info = null;

                    if (id == CommonLogicData.MainPlayerID)
                    {
                        if (s_OfficeInfo != null)
                        {
                            s_OfficeInfo.s_IsExcutingSelf = true;
                        }
                    }
                    else if (s_FriendInfoDic != null && s_FriendInfoDic.ContainsKey(id))
                    {
                        info = s_FriendInfoDic[id];
                    }
                    else
                    {
                        // Unknown participants get an empty record so their busy state can still
                        // be tracked; this path needs the friend dictionary to exist.
                        info = AddEmptyFriend(id);
                    }

                    if (info != null)
                    {
                        info.m_IsExcuding = true;
                        info.m_HasExcuteCount = friendHasCountDic[id];
                    }
                }
            }
        }

        /// <summary>
        /// Claims a finished announcement: removes it, shows the combined rewards, and frees the
        /// listed participants, including the player's own executing flag.
        /// </summary>
        public static void SerializeAnnRewards(string index, uint[] friendArr)
        {
            StarShowMyAnnounceInfo info = RemoveMyAnn(index);

            if (info != null)
            {
                // Items, gold coin and bound money all come from the single RewardItem merged by
                // GetReward.
                RewardItem reward = GetReward(info);

                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.StarShowAnnReward;
                param.SetReward(reward.m_ListRewardItems);
                param.AddMoney(Money_Type.GoldCoin, CommonFunc.Int2UInt(reward.m_nMoney));
                param.AddMoney(Money_Type.MBbind, CommonFunc.Int2UInt(reward.m_nBindMoney));
                CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_reward, param);
            }

            if (friendArr != null)
            {                
                uint id = 0;
                StarShowFriendInfo friendInfo = null;
                for (ushort i = 0; i < friendArr.Length; i++)
                {
                    friendInfo = null;
                    id = friendArr[i];

                    if (id == CommonLogicData.MainPlayerID)
                    {
                        if (s_OfficeInfo != null)
                        {
                            s_OfficeInfo.s_IsExcutingSelf = false;
                        }
                    }
                    else if (s_FriendInfoDic != null && s_FriendInfoDic.ContainsKey(id))
                    {
                        friendInfo = s_FriendInfoDic[id];
                    }
                    else
                    {
                        friendInfo = new StarShowFriendInfo();
                        friendInfo.InitEmpty();
                        friendInfo.m_nFriendId = id;
                        s_FriendInfoDic.Add(id, friendInfo);
                    }

                    if (friendInfo != null)
                    {
                        friendInfo.m_IsExcuding = false;
                    }
                }
            }
        }

        public static void SerializeVarietyRefreshEndTime(uint refreshEndTime)
        {
            if (s_OfficeInfo != null)
            {
                s_OfficeInfo.m_nRefreshEndTime = refreshEndTime;
            }
            else
            {
                Debug.LogError("StarShowData.SerializeAnnRewards s_OfficeInfo can not be null");
            }
        }

        /// <summary>
        /// Drops an announcement from both collections, lowers the executing count and recomputes
        /// the award time; an unknown id returns null and changes nothing.
        /// </summary>
        private static StarShowMyAnnounceInfo RemoveMyAnn(string index)
        {
            StarShowMyAnnounceInfo result = null;

            if (s_MyInfoDic != null && s_MyInfoDic.ContainsKey(index))
            {
                CurExcuteCount--;
                result = s_MyInfoDic[index];
                s_MyInfoList.Remove(result);
                s_MyInfoDic.Remove(index);
                RefreshCanAwardTime();
            }

            return result;
        }

        /// <summary>
        /// Walks the reward types in byte order from Base up to Max and merges each one present;
        /// the Rare reward is added only when the announcement rolled rare.
        /// </summary>
        private static RewardItem GetReward(StarShowMyAnnounceInfo info)
        {
            RewardItem result = new RewardItem();

            if (info != null)
            {
                Dictionary<StarShowRewardType, RewardItem> rewardDic = info.m_RewardDic;
                RewardItem reward = null;
                for (StarShowRewardType type = StarShowRewardType.Base; (byte)type < (byte)StarShowRewardType.Max; type = (StarShowRewardType)((byte)type + 1))
                {
                    if (rewardDic != null && rewardDic.ContainsKey(type))
                    {
                        reward = rewardDic[type];

                        if (type != StarShowRewardType.Rare || info.m_HasRare)
                        {
                            result.AddReward(reward);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the announcement list and its index from the server snapshot and takes the
        /// executing count from it. Entries with an empty or repeated id stay in the list but are
        /// left out of the dictionary.
        /// </summary>
        public static void SerializeMyAnnouncement(StarShowMyAnnounce announce)
        {
            if (announce != null)
            {
                CurExcuteCount = announce.m_nExecutingNum;

                if (s_MyInfoList == null)
                {
                    s_MyInfoList = new List<StarShowMyAnnounceInfo>();
                }
                else
                {
                    s_MyInfoList.Clear();
                }

                if (announce.m_AnnounceInfoArr != null)
                {
                    s_MyInfoList.AddRange(announce.m_AnnounceInfoArr);
                }

                if (s_MyInfoDic == null)
                {
                    s_MyInfoDic = new Dictionary<string, StarShowMyAnnounceInfo>();
                }
                else
                {
                    s_MyInfoDic.Clear();
                }

                StarShowMyAnnounceInfo info = null;
                string strIndex = null;
                for (ushort i = 0; i < s_MyInfoList.Count; i++)
                {
                    info = s_MyInfoList[i];
                    if (info != null)
                    {
                        strIndex = info.m_Id;

                        if (string.IsNullOrEmpty(strIndex))
                        {
                            Debug.LogError("StarShowData.SerializeMyAnnouncement index can not be empty");
                        }
                        else if (s_MyInfoDic.ContainsKey(strIndex))
                        {
                            Debug.LogError("StarShowData.SerializeMyAnnouncement already contaions index");
                        }
                        else
                        {
                            s_MyInfoDic.Add(strIndex, info);
                        }
                    }
                }


                RefreshCanAwardTime();
            }
        }

        /// <summary>
        /// Sets the award time to now plus the shortest remaining duration; durations 300, 120 and
        /// 600 at time 1000 give 1120. With no announcements it becomes 0.
        /// </summary>
        private static void RefreshCanAwardTime()
        {
            if (s_MyInfoList != null && s_MyInfoList.Count > 0)
            {
                uint minDeuration = uint.MaxValue;
                StarShowMyAnnounceInfo info = null;

                for (int i = 0; i < s_MyInfoList.Count; i++)
                {
                    info = s_MyInfoList[i];

                    if (info != null)
                    {
                        minDeuration = (minDeuration <= info.m_nDuration) ? minDeuration : info.m_nDuration;

                        // Nothing can be shorter than zero, so the scan stops early.
                        if (minDeuration == 0)
                        {
                            break;
                        }
                    }
                }

                if (GameUnixTime.Now + minDeuration < uint.MaxValue)
                {
                    s_CanAwardTime = GameUnixTime.Now + minDeuration;
                }
            }
            else
            {
                s_CanAwardTime = 0;
            }

            // A timer is needed only for a future time; a time already reached makes CanAward true
            // at once.
            if (s_CanAwardTime > GameUnixTime.Now)
            {
                InstanceBase<UpdateMgr>.Instance.RegisterUpdateOnTime(s_CanAwardTime, OnTipsChange);
            }
        }

        public static void SerializeStaticData(GameMsgBase Msg)
        {
            // Any other message type is ignored, leaving the previous static values in place.
            GameMsg_S2C_StarShow_SyncStaticData msg = Msg as GameMsg_S2C_StarShow_SyncStaticData;

            if (msg != null)
            {
                s_PassportId = msg.m_nPassportId;
                s_FriendShipCardId = msg.m_nFriendCardId;
                s_nTermiPunishmentRate = msg.m_nTermiPunishmentRate;
                s_MaxMementCount = msg.m_nMaxMomentCount;
                s_nMinInvitePrivity = msg.m_nMinInvitePrivity;
                s_ClothTypeArr = msg.m_ClothPos;
                s_refreshTimeActivity = msg.m_refreshTimeActivity;
            }
        }

        /// <summary>
        /// Syncs the clock to the server, drops the office cache so the next TryGetOfficeInfo asks
        /// again, and schedules the next refresh request for the reported refresh time.
        /// </summary>
        public static void SerializeRefreshActivityData(GameMsg_S2C_StarShow_RefreshActivityRes msg)
        {
            if (msg != null)
            {
                GameUnixTime.Now = msg.m_serverTime;
                s_refreshTimeActivity = msg.m_refreshTime;
                s_nMinInvitePrivity = msg.m_nMinInvitePrivity;

                s_OfficeInfo = null;

                if (msg.m_refreshTime > GameUnixTime.Now)
                {
                    // Each response schedules the next SendRefreshActivity, so refreshes chain for
                    // as long as the server reports a future time.
                    InstanceBase<UpdateMgr>.Instance.RegisterUpdateOnTime(msg.m_refreshTime, StarShowMsgSender.SendRefreshActivity);
                }
            }
        }

        /// <summary>
        /// Returns the level as text: the player's own level, an online friend's recorded level, or
        /// the placeholder otherwise.
        /// </summary>
        public static string GetFriendModelLevelById(uint m_nFriendId, bool isOnLine)
        {
            if (m_nFriendId == CommonLogicData.MainPlayerID)
            {
                return s_CurModelLevel.ToString();
            }
            else if (isOnLine)
            {
                StarShowFriendInfo info = GetStarShowFriendInfoById(m_nFriendId);

                if (info != null)
                {
                    return info.m_nModelLevel.ToString();
                }
            }

            return c_StrDefaultLevel;

        }

        public static bool HasPassport(StarShowOfficeAnnounceInfo info)
        {
            // A null announcement costs 0 passports, so the check passes; with a cost of 2 and 3
            // held it is also true.
            int count = (info == null) ? 0 : info.GetCostCount(s_PassportId);
            return CommonLogic.GetAllItemTotalCount(s_PassportId) >= count;
        }

        public static bool HasFriendCard(StarShowOfficeAnnounceInfo info, List<FriendInfo> m_FriendList)
        {
            return CommonLogic.GetAllItemTotalCount(s_FriendShipCardId) >= GetRequireFriendCardCount(info, m_FriendList);
        }

        public static uint GetFriendCardCount()
        {
            return CommonLogic.GetAllItemTotalCount(s_FriendShipCardId);
        }

        /// <summary>
        /// Builds an "owned/needed" string from the first element, for example "3/5" when 3 are
        /// held and 5 are required.
        /// </summary>
        public static string GetPassportCountDes(List<RewardItemElem> rewardItemElemList)
        {
            string result = string.Empty;

            if (rewardItemElemList != null && rewardItemElemList.Count > 1)
            {
                uint count = CommonLogic.GetAllItemTotalCount(rewardItemElemList[0].m_nItemID);
                result = count + "/" + rewardItemElemList[0].m_nCount;
            }

            return result;
        }

        /// <summary>
        /// The per-friend card cost times the number of real friends picked; for example, a cost of
        /// 1 with three friends plus the player requires 3.
        /// </summary>
        public static int GetRequireFriendCardCount(StarShowOfficeAnnounceInfo info, List<FriendInfo> m_FriendList)
        {
            return (info == null) ? 0 : info.GetCostCount(s_FriendShipCardId) * GetFriendCount(m_FriendList);
        }

        /// <summary>
        /// Counts only real friends, skipping nulls, id 0 (the guide NPC) and the player.
        /// </summary>
        private static int GetFriendCount(List<FriendInfo> m_FriendList)
        {
            if (m_FriendList == null)
            {
                return 0;
            }

            int result = 0;
            FriendInfo info = null;
            uint infoId = 0;
            uint mainPlayerId = CommonLogicData.MainPlayerID;
            for (int i = 0; i < m_FriendList.Count; i++)
            {
                info = m_FriendList[i];
                if (info != null)
                {
                    infoId = info.m_nRoleID;
                    if (infoId > 0 && infoId != mainPlayerId)
                    {
                        result++;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Zeroes the duration locally so RefreshCanAwardTime sets the award time to now and
        /// CanAward turns true immediately.
        /// </summary>
        public static void QuickFinishAnnounce(string index)
        {
            if (s_MyInfoDic != null && s_MyInfoDic.ContainsKey(index))
            {
                StarShowMyAnnounceInfo info = s_MyInfoDic[index];
                if (info != null)
                {
                    info.m_nDuration = 0;
                    RefreshCanAwardTime();
                }
            }
        }

        public static int GetQuickFinishPrice(uint m_Duration)
        {
            return StaticData.StarShowDataMgr.GetQuickFinishByDuration(m_Duration);
        }

        /// <summary>
        /// The state change is checked against the old info before it is overwritten; a null update
        /// clears the headline without flagging a new season.
        /// </summary>
        public static void SerializeHeadlineInfo(StarShowHeadlineInfo starShowHeadlineInfo)
        {
            if (s_HeadlineInfo != null &&
               starShowHeadlineInfo != null &&
               s_HeadlineInfo.m_nState == StarShowState.Voting && 
               starShowHeadlineInfo.m_nState == StarShowState.SigningUp)
            {
                s_IsNextSeason = true;
            }

            s_HeadlineInfo = starShowHeadlineInfo;
        }

        public static void SerializeMedalId(uint medalId)
        {
            s_MedalId = medalId;
        }

        /// <summary>
        /// A free refresh sends at once. Otherwise a confirm box shows the price for the current
        /// paid count, ConfirmRefresh starts the payment, and OnConfirmRefresh sends the refresh
        /// once the purchase goes through.
        /// </summary>
        public static void TryRefresh(Callback chargeCb)
        {
            if (s_OfficeInfo != null)
            {
                if (s_OfficeInfo.m_HasFreeRefresh)
                {
                    StarShowMsgSender.SendRefreshAnnounceMsg(HasFreeRefresh);
                }
                else
                {
                    CStarShowDataMgr dataMgr = StaticData.StarShowDataMgr;

                    if (dataMgr != null)
                    {
                        uint price = (uint)dataMgr.GetRefreshPriceByCount(s_OfficeInfo.m_nPayCount);

                        PayParam param = new PayParam();
                        param.m_PayInfo = new PayInfo(price, 0, 0);
                        param.m_ChargeCB = chargeCb;                       
                        param.m_BuyGoodsCB = OnConfirmRefresh;

                        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("StarShow_Refresh_Tips", new string[] { null, price + SystemTips.GetTipsContent("All_MCoin") }), ConfirmRefresh, param, null);
                    }
                }

            }
        }

        /// <summary>
        /// The callback for the yes button; it receives the PayParam built in TryRefresh.
        /// </summary>
        private static void ConfirmRefresh(object obj)
        {
            PayParam param = obj as PayParam;

            if (param!= null)
            {
                PayUtility.OnPayOff(param);
            }
        }

        private static void OnConfirmRefresh(object data)
        {
            StarShowMsgSender.SendRefreshAnnounceMsg(HasFreeRefresh);
        }

        public static void SerializeGuest(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);

            if(info != null)
            {
                info.m_CanGuest = false;
            }
        }

        /// <summary>
        /// A single receive recomputes the shared flag, since other friends may still have
        /// something to receive.
        /// </summary>
        public static void SerializeReceive(StarShowMomentReceiveInfo receiveInfo)
        {
            HandleReceive(receiveInfo);
            RefreshCanReceive();
        }

        /// <summary>
        /// Receiving everything clears the shared flag outright instead of rescanning.
        /// </summary>
        public static void SerializeReceiveAll(StarShowMomentReceiveInfo[] infos)
        {
            if (infos != null)
            {
                for (int i = 0; i < infos.Length; i++)
                {
                    HandleReceive(infos[i]);
                }
            }

            s_CanReceive = false;
        }

        /// <summary>
        /// Clears the friend's receive flag and takes the updated privity from the server; friends
        /// without a record are ignored.
        /// </summary>
        private static void HandleReceive(StarShowMomentReceiveInfo receiveInfo)
        {
            if (receiveInfo != null)
            {
                StarShowFriendInfo info = GetStarShowFriendInfoById(receiveInfo.m_nFriendID);

                if (info != null)
                {
                    info.m_CanReceive = false;
                    info.m_nPrivity = receiveInfo.m_nPrivity;
                }
            }
        }

        /// <summary>
        /// Stores the next time an invite is allowed, which GetStarShowFriendCanInviteById compares
        /// against. A missing record is created first.
        /// </summary>
        public static void SerializeInvite(uint id, uint inviteTime)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);

            if(info == null)
            {
                info = AddEmptyFriend(id);
            }

            if (info != null)
            {
                info.m_NextInviteTime = inviteTime;
            }
        }

        /// <summary>
        /// Marks the friend as a moment friend and recomputes the invite expiry without this
        /// friend's invite.
        /// </summary>
        public static void SerializeInviteAccepted(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);

            if (info == null)
            {
                info = AddEmptyFriend(id);
            }

            if (info != null)
            {
                info.m_IsMement = true;
                SetFriendUnInvited(info);
            }
        }

        /// <summary>
        /// Adds a blank record for the id. Callers use it only after a lookup misses, because Add
        /// rejects an existing key.
        /// </summary>
        private static StarShowFriendInfo AddEmptyFriend(uint id)
        {
            StarShowFriendInfo result = new StarShowFriendInfo();
            result.InitEmpty();
            result.m_nFriendId = id;
            s_FriendInfoDic.Add(id, result);

            return result;
        }

        /// <summary>
        /// Marks every listed friend as already guested, creating blank records for unknown ids.
        /// </summary>
        public static void SerializeGuestAll(uint[] friendArr)
        {
            if (friendArr != null)
            {
                StarShowFriendInfo info = null;
                uint id = 0;
                
                for (int i = 0; i < friendArr.Length; i++)
                {
                    id = friendArr[i];
                    info = GetStarShowFriendInfoById(id);

                    if (info == null)
                    {
                        info = AddEmptyFriend(id);
                    }

                    if(info != null)
                    {
                        info.m_CanGuest = false;
                    }
                }
            }
        }

        public static void SerializeInviteRefused(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);

            if (info != null)
            {
                SetFriendUnInvited(info);
            }
        }

        public static string GetTerminatePunishmentTips(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);

            if (info != null)
            {                
                // The penalty is rate times privity over 100, in integer arithmetic; a rate of 25
                // and privity 30 show 7.
                return SystemTips.GetTipsContent("StarShow_Terminate_Confirm", new string[] { null, ((s_nTermiPunishmentRate * info.m_nPrivity) / 100).ToString() });
            }

            return null;
        }

        /// <summary>
        /// True as soon as one friend has no record or can still be guested.
        /// </summary>
        public static bool CanGuest()
        {
            List<FriendInfo> infoArr = FriendData.m_FriendList;

            if (infoArr != null)
            {
                FriendInfo info =  null;
                StarShowFriendInfo starShowInfo = null;

                for (int i = 0; i < infoArr.Count; i++)
                {
                    info = infoArr[i];

                    if (info != null)
                    {
                        starShowInfo = GetStarShowFriendInfoById(info.m_nRoleID);

                        if (starShowInfo == null || starShowInfo.m_CanGuest)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Daily reset: drops the office cache and restores guest and execute allowances for every
        /// friend. Friends are skipped when the friend dictionary is null.
        /// </summary>
        public static void SerializeSyncRefresh()
        {
            // Without office info, the next TryGetOfficeInfo requests a fresh copy.
            s_OfficeInfo = null;

            if (s_FriendInfoDic != null)
            {
                foreach (StarShowFriendInfo info in s_FriendInfoDic.Values)
                {
                    if (info != null)
                    {
                        info.m_CanGuest = true;
                        info.m_HasExcuteCount = true;
                        info.m_CanReceive = false;
                    }
                }
            }

            s_CanReceive = false;
        }

        /// <summary>
        /// Undoes a locked announcement: the entry is removed and each participant is freed, with
        /// its remaining-count flag from the server. Unlike claiming, no reward window is shown.
        /// </summary>
        public static void SerializeCancelLockedAnnRes(string strId, Dictionary<uint, bool> friendsHasCountDic)
        {
            RemoveMyAnn(strId);

            StarShowFriendInfo info = null;

            // The dictionary is iterated without a null check, so callers must pass one, even if
            // it is empty.
            foreach (uint id in friendsHasCountDic.Keys)
            {
                info = null;

                if (id == CommonLogicData.MainPlayerID)
                {
                    if (s_OfficeInfo != null)
                    {
                        s_OfficeInfo.s_IsExcutingSelf = false;
                    }
                }
                else if (s_FriendInfoDic != null && s_FriendInfoDic.ContainsKey(id))
                {
                    info = s_FriendInfoDic[id];
                }
                else
                {
                    info = new StarShowFriendInfo();
                    info.InitEmpty();
                    info.m_nFriendId = id;
                    s_FriendInfoDic.Add(id, info);
                }

                if (info != null)
                {
                    info.m_IsExcuding = false;
                    info.m_HasExcuteCount = friendsHasCountDic[id];
                }
            }
        }

        /// <summary>
        /// An invite needs free moment capacity, a record, the cooldown to have passed, and privity
        /// above the minimum; with a minimum of 50, privity 50 fails and 51 passes.
        /// </summary>
        public static bool GetStarShowFriendCanInviteById(uint id)
        {
            if (IsMomentFull)
            {
                return false;
            }

            StarShowFriendInfo info = GetStarShowFriendInfoById(id);

            if (info == null)
            {
                return false;
            }

            if (GameUnixTime.Now <= info.m_NextInviteTime)
            {
                return false;
            }

            return info.m_nPrivity > s_nMinInvitePrivity;
        }

        /// <summary>
        /// Returns a tip key in priority order (closed, next season, no data, still counting) or
        /// null when the headline can be shown.
        /// </summary>
        public static string GetHeadlineLoadingTips()
        {
            if (HeadlineClose)
            {
                return "StarShow_Headline_Close";
            }
            else if (s_IsNextSeason)
            {
                return "StarShow_Headline_NextSeason";
            }
            else if (s_HeadlineInfo == null || s_HeadlineInfo.m_nHeadlineCount <= 0)
            {
                return "StarShow_Headline_NoData";
            }
            else if (s_HeadlineInfo.m_IsLoading)
            {
                return "StarShow_Headline_Counting";
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Moves one step along SortedGuideStep and stays put at Max. From None, IndexOf gives -1,
        /// so this moves to the first step.
        /// </summary>
        public static void GoToNextGuide()
        {
            if (SortedGuideStep != null)
            {
                int nextIndex = SortedGuideStep.IndexOf(s_CurGuideStep) + 1;

                if (nextIndex < SortedGuideStep.Count)
                {
                    s_CurGuideStep = SortedGuideStep[nextIndex];
                }
            }
        }

        /// <summary>
        /// The only place the guide order is defined; the range checks in IsGuideBetween depend on
        /// it. The steps follow the enum's order, None left out (it compares as -1) and Max last.
        /// </summary>
        private static List<StarShowGuideStep> SortedGuideStep
        {
            get
            {
                if (s_SortedGuideStep == null)
                {
                    s_SortedGuideStep = new List<StarShowGuideStep>();
                    foreach (StarShowGuideStep step in System.Enum.GetValues(typeof(StarShowGuideStep)))
                    {
                        if (step != StarShowGuideStep.None)
                        {
                            s_SortedGuideStep.Add(step);
                        }
                    }
                }

                return s_SortedGuideStep;
            }
        }

        public static string GetGuideTips(StarShowGuideStep step)
        {
            // The key is built from the step name, so each step needs a matching "StarShow_Guide_"
            // tip entry.
            return SystemTips.GetTipsContent("StarShow_Guide_" + step);
        }

        public static string GetGuideAnnTitle()
        {
            return SystemTips.GetTipsContent("StarShow_Guide_AnnTitle");
        }

        public static string GetGuideAnnContent()
        {
            return SystemTips.GetTipsContent("StarShow_Guide_AnnContent");
        }

        public static string GetGuideAnnDuration()
        {
            return SystemTips.GetTipsContent("StarShow_Guide_AnnDuration");
        }

        /// <summary>
        /// Only moves the guide backward; a target at or after the current step leaves it unchanged
        /// and returns false.
        /// </summary>
        public static bool TryRevertGuide(StarShowGuideStep step)
        {
            if (CompareGuideStep(s_CurGuideStep, step) > 0)
            {
                s_CurGuideStep = step;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The bounds are exclusive, so None and Max themselves do not count as guiding.
        /// </summary>
        public static bool IsGuiding()
        {
            return IsGuideBetween(StarShowGuideStep.None, StarShowGuideStep.Max, false);
        }

        /// <summary>
        /// Dialog steps are recognised purely by the enum name prefix "Dialog".
        /// </summary>
        public static bool IsGuidingDialog(StarShowGuideStep step)
        {
            return step.ToString().StartsWith("Dialog");
        }

        public static bool IsGuidingAgent()
        {
            // Both ends are inclusive, so the current step counts when it equals either bound.
            return IsGuideBetween(StarShowGuideStep.TabAgent, StarShowGuideStep.DialogAgent2);
        }

        public static bool IsGuidingAnn()
        {
            return IsGuideBetween(StarShowGuideStep.TabAnn, StarShowGuideStep.AnnAward);
        }

        public static bool IsGuidingOfficeAnn()
        {
            return IsGuideBetween(StarShowGuideStep.TabAnn, StarShowGuideStep.AnnExcute);
        }

        public static bool IsGuidingMyAnn()
        {
            return IsGuideBetween(StarShowGuideStep.MyAnn, StarShowGuideStep.AnnAward);
        }

        public static bool IsGuidingMall()
        {
            return IsGuideBetween(StarShowGuideStep.MallOpen, StarShowGuideStep.ExchangeClose);
        }

        private static bool IsGuideBetween(StarShowGuideStep from, StarShowGuideStep to)
        {
            return IsGuideBetween(from, to, true);
        }

        private static bool IsGuideBetween(StarShowGuideStep from, StarShowGuideStep to, bool include)
        {
            if (include)
            {
                // Inclusive form: the step is inside unless it comes before from or after to. The
                // exclusive form below also rejects the two bounds themselves.
                return !(CompareGuideStep(s_CurGuideStep, from) < 0 ||
                       CompareGuideStep(s_CurGuideStep, to) > 0);
            }
            else
            {
                return !(CompareGuideStep(s_CurGuideStep, from) <= 0 ||
                       CompareGuideStep(s_CurGuideStep, to) >= 0);
            }
        }

        /// <summary>
        /// Compares positions in SortedGuideStep. None, not in the list, ranks before every step.
        /// </summary>
        private static int CompareGuideStep(StarShowGuideStep step1, StarShowGuideStep step2)
        {
            if (SortedGuideStep != null)
            {
                return SortedGuideStep.IndexOf(step1).CompareTo(SortedGuideStep.IndexOf(step2));
            }

            return 0;
        }
        /// <summary>
        /// Starts a guide only when none is running, beginning at the first step.
        /// </summary>
        public static void StartReguide()
        {
            if (s_CurGuideStep == StarShowGuideStep.None || s_CurGuideStep == StarShowGuideStep.Max)
            {
                if (SortedGuideStep != null)
                {
                    // None is never in the list, so IndexOf gives -1 and the guide starts at index
                    // 0.
                    int nextIndex = SortedGuideStep.IndexOf(StarShowGuideStep.None) + 1;

                    if (nextIndex < SortedGuideStep.Count)
                    {
                        s_CurGuideStep = SortedGuideStep[nextIndex];
                    }
                }
            }
        }

        public static void StopReGuide()
        {
            s_CurGuideStep = StarShowGuideStep.None;
        }

        public static bool IsGuideFriendInfoList(List<FriendInfo> friendList)
        {
            // Reference equality against the lazily built NPC, so only the instance from GuideNPC
            // matches.
            return friendList != null && friendList.Count == 1 && friendList[0] == GuideNPC;
        }

        public static string GetHelpString(StarShowTabType m_CurTabType)
        {
            // The tab enum name is used as the rule key.
            return GetHelpString(m_CurTabType.ToString());
        }

        public static string GetHelpString(string str)
        {
            return StaticData.StarShowDataMgr.GetRule(str);
        }

        /// <summary>
        /// Loads the rule texts only if they are not already loaded, yielding one frame for each
        /// loader step.
        /// </summary>
        public static IEnumerator LoadHelps()
        {
            if (!StaticData.StarShowDataMgr.LoadedRules)
            {
                IEnumerator itor = new StarShowRulesLoader().Load(CommonValue.StaDataDir,
                       CommonValue.StaDataWWWDir,
                       CommonValue.InStaDataDir,
                       CommonValue.InStaDataWWWDir,
                       CommonValue.NetStaDataDir,
                       CommonDef.s_STARSHOWRULE);

                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        public static void ReleaseHelps()
        {
            StaticData.StarShowDataMgr.ReleaseRules();
        }

        public static void RegistOnChangeTips(Callback<bool> onTipsChange)
        {
            s_OnTipsChange += onTipsChange;
        }

        public static void UnRegistOnChangeTips(Callback<bool> onTipsChange)
        {
            s_OnTipsChange -= onTipsChange;
        }

        /// <summary>
        /// Clears one friend's invite and rebuilds the shared expiry from every non-moment friend,
        /// since the cleared invite may have been the maximum.
        /// </summary>
        private static void SetFriendUnInvited(StarShowFriendInfo info)
        {
            if (info != null)
            {
                info.m_InvitedValidTime = 0;
                s_InvitedValidTimeMax = 0;

                if (s_FriendInfoDic != null)
                {
                    foreach (StarShowFriendInfo friendInfo in s_FriendInfoDic.Values)
                    {
                        if (friendInfo != null && !friendInfo.m_IsMement)
                        {
                            RefreshInvitedValidTimeMax(friendInfo.m_InvitedValidTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only raises the maximum, and registers a tips timer at the new expiry while it is still
        /// in the future.
        /// </summary>
        private static void RefreshInvitedValidTimeMax(uint invitedValidTime)
        {
            if (invitedValidTime > s_InvitedValidTimeMax)
            {
                s_InvitedValidTimeMax = invitedValidTime;

                if (s_InvitedValidTimeMax > GameUnixTime.Now)
                {
                    InstanceBase<UpdateMgr>.Instance.RegisterUpdateOnTime(invitedValidTime, OnTipsChange);
                }
            }
        }

        /// <summary>
        /// Stores the rank table and a sorted copy of its keys; a null table clears both.
        /// </summary>
        internal static void SerializeRankRewardInfo(IDictionary<uint, PrideLor.Client.Common.IStarShowRankInfo> dic)
        {
            s_RankInfoDic = dic;
            if (s_RankInfoDic != null)
            {
                List<uint> list = new List<uint>(s_RankInfoDic.Keys);
                list.Sort();
                s_RankIndexList = list;
            }
            else
            {
                s_RankIndexList = null;
            }
        }

        public static PrideLor.Client.Common.IStarShowRankInfo GetRankInfoById(uint index)
        {
            if (s_RankInfoDic != null && s_RankInfoDic.ContainsKey(index))
            {
                return s_RankInfoDic[index];
            }

            return null;
        }

        /// <summary>
        /// Returns the first rank covered by the band ending at index. For indices 3, 10 and 50:
        /// index 10 gives 4, index 3 gives 1, and an index not in the list gives 0.
        /// </summary>
        public static uint GetRankIndexFrom(uint index)
        {
            if (s_RankIndexList != null)
            {
                int i = s_RankIndexList.IndexOf(index);
                if (i > 0)
                {
                    return s_RankIndexList[i - 1] + 1;
                }
                else if (i == 0)
                {
                    return 1;
                }
            }

            return 0;
        }
        #endregion                      
    }
}
