/*
 * Holds the client-side state for the star show sign-up screens in static fields, and answers the
 * views' questions from it. Server responses come in through the Serialize/Update methods, which
 * store or patch the sign info, idol, fan, suggestion, popularity and action data; the getters
 * then sort or filter those stored lists for display, and several of them reorder the stored lists
 * in place. The Send methods build the outgoing requests, and most of them start a wait on the
 * matching response. Some values pass between calls: IsEnough records the support count that
 * UpdateIdolInfo adds later, and SendSupportMsg records the count that UpdatePraiseCount adds. A
 * separate guide state machine tracks a big step and a small step and reports finished big steps
 * to the server.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Data.StarShow;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.SystemSetting;

namespace PrideLor.Client.Logic.StarShow
{
    /// <summary>
    /// A static-only holder with no instance state. Every field lives for the whole session until
    /// ClearData or ClearGuideData resets part of it.
    /// </summary>
    public class StarShowSignInfoData
    {
        /// <summary>
        /// Latest sign info from the server. Popularity, idol cap, reward flag and the action lists
        /// are all read from it, so most members need SerializeSignInfo to have run first.
        /// </summary>
        static private StarShowSignInfo m_StarShowSignInfo = null;    
        static private StarShowIdolInfo m_StarShowIdolInfo;
        static private StarShowFunInfo m_StarShowMyFunInfo;
        /// <summary>
        /// Suggestion results keyed by suggestion type. It is created on first insert, and a new
        /// result for the same type overwrites the old one.
        /// </summary>
        static private Dictionary<EStarShowSuggestType, StarShowIdolInfo> m_StarShowSuggestDic;
        /// <summary>
        /// View the player is on, set by SyncViewType. It selects which suggestion list
        /// UpdateSuggestData patches and which bucket of sRoleOwnActionDic is written and read.
        /// </summary>
        static private EStarShowSignUpViewType sCurrentViewType = EStarShowSignUpViewType.None;
        /// <summary>
        /// Per-view map from role id to the actions that role owns, filled for the view that was
        /// current when the data arrived.
        /// </summary>
        static private Dictionary<EStarShowSignUpViewType,Dictionary<uint, List<StarShowActionInfo> >> sRoleOwnActionDic;
        /// <summary>
        /// Daily praise allowance before the VIP bonus, taken from the synced static data.
        /// </summary>
        static private ushort sBasePraiseCount;
        /// <summary>
        /// Praises already used today. Reset to zero by SerializeSyncRefresh and raised by
        /// UpdatePraiseCount.
        /// </summary>
        static private ushort sCurPraiseCount;
        static private short sPraiseUseItemNum;
        static private short sFlowerUseMoneyNum;
        static private int sMinFashionForFlower;
        /// <summary>
        /// Cost of deleting an idol. A null value means deletion is free, as IsCurrencyEnough
        /// shows.
        /// </summary>
        static private DeleteIdolCurrency sDeleteIdolCurrency;
        /// <summary>
        /// Count of the last support request sent, which UpdatePraiseCount adds to the used praise
        /// count.
        /// </summary>
        static private ushort mUseCount;
        /// <summary>
        /// Count passed to the last IsEnough check, which UpdateIdolInfo adds to the idol's praise
        /// or flower total.
        /// </summary>
        static private int sSupportCount;

        //interaction Data
        static private Dictionary<EStarShowInteractionType, List<StarShowActionInfo>> mInteractionDic;
        /// <summary>
        /// Ids of every selected action, including ids whose type falls outside the three known
        /// ranges.
        /// </summary>
        static private List<byte> sUseingActionList;
        /// <summary>
        /// After HandleActionData this references the sign info's own unlock list, so
        /// AddUnlockAction appends into that list.
        /// </summary>
        static private List<byte> sUnlockActionsList;

        //guide data
        static private List<EStarShowSignUpGuideStep> sSortStarShowSignUpGuideList = null;
        static private EStarShowSignUpGuideBigStep sCurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.None;
        static private EStarShowSignUpGuideStep sCurrentStarShowSignUpGuideSmallStep;

        //AllIdolData
        static private ushort mNewIdolCount;

        /// <summary>
        /// Fallback state returned by State only when StarShowData reports None.
        /// </summary>
        static private StarShowState mStarShowState = StarShowState.None;

        // 全局动作语音开关
        static private bool mGlobalActionVoiceState = false;

        /// <summary>
        /// Popularity tiers from the server. Null until SerializePopularityData runs and again
        /// after ClearPopularityData.
        /// </summary>
        static private List<StarShowPopularityInfo> mPopularityInfo;

        /// <summary>
        /// Reads and writes straight through to the sign info with no null check, so sign info must
        /// be loaded before this is used.
        /// </summary>
        static public bool HasPopularityReward
        {
            get
            {
                return m_StarShowSignInfo.m_HasRewards;
            }
            private set
            {
                m_StarShowSignInfo.m_HasRewards = value;
            }
        }

        /// <summary>
        /// Id of the popularity tier reached. It is 0 when no sign info is held, which puts every
        /// tier in the active group of GetSortPopularityData.
        /// </summary>
        static public int CurrentPopularity
        {
            get
            {
                if (m_StarShowSignInfo != null)
                {
                    return m_StarShowSignInfo.m_nPopularityID;

                }
                return 0;
            }
            private set
            {
                // The setter truncates to a byte, so values above 255 wrap.
                m_StarShowSignInfo.m_nPopularityID = (byte)value;
            }
        }

        /// <summary>
        /// Counts the tiers still flagged as claimable. It is 0 when no popularity data is held.
        /// </summary>
        static public int GetPopularityRewardsNum
        {
            get
            {
                int num = 0;
                if (mPopularityInfo != null)
                {
                    for (int i = 0; i < mPopularityInfo.Count; i++)
                    {
                        if (mPopularityInfo[i].IsCanReward)
                        {
                            num++;
                        }
                    }
                }               

                return num;
            }
        }

        /// <summary>
        /// Progress as a fraction: each of flowers, likes and variety count is capped at its
        /// maximum, or zeroed when that maximum is 0, and then the sum is divided by the sum of the
        /// maximums. Example: flowers 150/100, likes 20/50, variety 1/2 give (100+20+1)/(100+50+2)
        /// = 121/152 ≈ 0.80. It returns 0.01 rather than 0 when there is no sign info or every
        /// maximum is 0.
        /// </summary>
        static public float GetPopularityPercent()
        {
            if (m_StarShowSignInfo != null)
            {
                int nTotalFlowers = m_StarShowSignInfo.m_nTotalFlowers;
                if (m_StarShowSignInfo.m_nMaxFlowers == 0)
                {
                    nTotalFlowers = 0;
                }
                else if (nTotalFlowers > m_StarShowSignInfo.m_nMaxFlowers)
                {
                    nTotalFlowers = m_StarShowSignInfo.m_nMaxFlowers;
                }
                int nTotalLikes = m_StarShowSignInfo.m_nTotalLikes;
                if (m_StarShowSignInfo.m_nMaxLikes == 0)
                {
                    nTotalLikes = 0;
                }
                else if (nTotalLikes > m_StarShowSignInfo.m_nMaxLikes)
                {
                    nTotalLikes = m_StarShowSignInfo.m_nMaxLikes;
                }
                int nTotalVarietyCount = m_StarShowSignInfo.m_nFinishedVarietyCount;
                if (m_StarShowSignInfo.m_nMaxVarietyCount == 0)
                {
                    nTotalVarietyCount = 0;
                }
                else if (nTotalVarietyCount > m_StarShowSignInfo.m_nMaxVarietyCount)
                {
                    nTotalVarietyCount = m_StarShowSignInfo.m_nMaxVarietyCount;
                }
                float current = (float)nTotalFlowers + (float)nTotalLikes + (float)nTotalVarietyCount;
                float max = (float)m_StarShowSignInfo.m_nMaxFlowers + (float)m_StarShowSignInfo.m_nMaxLikes + (float)m_StarShowSignInfo.m_nMaxVarietyCount;
                if (max == 0)
                {
                    return 0.01f;
                }
                return current / max;
            }
            return 0.01f;
        }

        /// <summary>
        /// Keeps the caller's list by reference, so later flag changes made through
        /// UpdatePopularityData are visible to whoever supplied it.
        /// </summary>
        static public void SerializePopularityData(List<StarShowPopularityInfo> popularityInfoList)
        {
            mPopularityInfo = popularityInfoList;
        }

        /// <summary>
        /// Clears the claim flag of the first tier with this id, then recomputes
        /// HasPopularityReward as "any tier still claimable". It needs both the popularity list and
        /// the sign info to be loaded.
        /// </summary>
        static public void UpdatePopularityData(byte popularityID)
        {
            for (int i = 0; i < mPopularityInfo.Count; i++)
            {
                if (mPopularityInfo[i].m_nID == popularityID)
                {
                    mPopularityInfo[i].IsCanReward = false;
                    break;
                }
            }
            HasPopularityReward = false;
            for (int i = 0; i < mPopularityInfo.Count; i++)
            {
                if (mPopularityInfo[i].IsCanReward)
                {
                    HasPopularityReward = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Linear search by tier id. It returns null when no data is held or no tier matches.
        /// </summary>
        static public StarShowPopularityInfo GetPopularityData(byte popularityID)
        {
            if (mPopularityInfo != null)
            {
                for (int i = 0; i < mPopularityInfo.Count; i++)
                {
                    if (mPopularityInfo[i].m_nID == popularityID)
                    {
                        return mPopularityInfo[i];
                    }
                }
            }
            return null;
        }

        static public void ClearPopularityData()
        {
            mPopularityInfo = null;
        }

        /// <summary>
        /// Builds a new display list; the stored list is not reordered. Tiers at or above
        /// CurrentPopularity count as active, and the lower tiers split into claimable and
        /// finished. The order is claimable, then active, then finished, each group ascending by
        /// id. Example: current 3, tiers 1 (claimable), 2 (claimed), 3, 4 give 1, 3, 4, 2. The
        /// result is empty when no data is held.
        /// </summary>
        static public List<StarShowPopularityInfo> GetSortPopularityData()
        {
            List<StarShowPopularityInfo> sortList = new List<StarShowPopularityInfo>();

            if (mPopularityInfo != null)
            {
                List<StarShowPopularityInfo> activePopularityInfo = new List<StarShowPopularityInfo>();
                List<StarShowPopularityInfo> canGetPopularityInfo = new List<StarShowPopularityInfo>();
                List<StarShowPopularityInfo> finishPopularityInfo = new List<StarShowPopularityInfo>();



                //保存数据到不同列表
                for (int i = 0; i < mPopularityInfo.Count; i++)
                {
                    if (mPopularityInfo[i].m_nID >= CurrentPopularity)
                    {
                        activePopularityInfo.Add(mPopularityInfo[i]);
                    }
                    else
                    {
                        if (mPopularityInfo[i].IsCanReward)
                        {
                            canGetPopularityInfo.Add(mPopularityInfo[i]);
                        }
                        else
                        {
                            finishPopularityInfo.Add(mPopularityInfo[i]);
                        }
                    }
                }

                //分别对不同列表进行排序
                activePopularityInfo.Sort((StarShowPopularityInfo a, StarShowPopularityInfo b)=>
                {
                    return a.m_nID.CompareTo(b.m_nID);
                });

                canGetPopularityInfo.Sort((StarShowPopularityInfo a, StarShowPopularityInfo b) =>
                {
                    return a.m_nID.CompareTo(b.m_nID);
                });

                finishPopularityInfo.Sort((StarShowPopularityInfo a, StarShowPopularityInfo b) =>
                {
                    return a.m_nID.CompareTo(b.m_nID);
                });

                //列表拼接
                sortList.AddRange(canGetPopularityInfo);
                sortList.AddRange(activePopularityInfo);
                sortList.AddRange(finishPopularityInfo);
            } 

            return sortList;
        }

        /// <summary>
        /// True only when all three totals reach their maximums. A maximum of 0 counts as reached.
        /// It is false when no sign info is held.
        /// </summary>
        static public bool IsPopularityMaxHasFinished()
        {
            bool isFinish = false;
            if (m_StarShowSignInfo != null)
            {
                if (m_StarShowSignInfo.m_nTotalFlowers >= m_StarShowSignInfo.m_nMaxFlowers && m_StarShowSignInfo.m_nTotalLikes >= m_StarShowSignInfo.m_nMaxLikes &&
                    m_StarShowSignInfo.m_nFinishedVarietyCount >= m_StarShowSignInfo.m_nMaxVarietyCount)
                {
                    isFinish = true;
                }
            }
            return isFinish;
        }

        /// <summary>
        /// The order matters: the info must be stored before HandleActionData, which rebuilds the
        /// action lists from it.
        /// </summary>
        static public void SerializeSignInfo(StarShowSignInfo starShowSignInfo)
        {
            m_StarShowSignInfo = starShowSignInfo;
            mGlobalActionVoiceState = GetGlobalActionVoiceSwitchState();
            HandleActionData();
        }

        static public StarShowSignInfo GetSignInfo()
        {
            return m_StarShowSignInfo;
        }

        /// <summary>
        /// The sum is cast back to ushort, so it wraps past 65535.
        /// </summary>
        static public void UpdateIdolCount( ushort count)
        {
            mNewIdolCount = (ushort)(mNewIdolCount + count);
        }

        /// <summary>
        /// Size of the full idol list plus the idols added since it arrived. Example: 12 listed
        /// plus 2 new gives 14. Without a list it returns only the new count.
        /// </summary>
        static public int GetOwnIdolCount()
        {
            if (m_StarShowIdolInfo!=null && m_StarShowIdolInfo.m_StarShowIdolOnlineInfoList != null)
            {
                return m_StarShowIdolInfo.m_StarShowIdolOnlineInfoList.Count + mNewIdolCount;
            }
            return 0 + mNewIdolCount;
        }

        /// <summary>
        /// 获取偶像数量，上限
        /// </summary>
        static public ushort GetIdolCount
        {
            // Idol cap from the sign info. There is no null check.
            get { return m_StarShowSignInfo.m_nMacIdolCount; }
        }

        static public void SerializeIdolInfo(StarShowIdolInfo starShowIdolInfo)
        {
            // Resets the added-idol counter so the count restarts from the new list.
            mNewIdolCount = 0;
            m_StarShowIdolInfo = starShowIdolInfo;
        }

        /// <summary>
        /// Patches the supported idol in the stored list: it adds the score change, then adds
        /// sSupportCount to praise when SupportType is 0 and to flowers for any other type.
        /// sSupportCount is whatever the last IsEnough call recorded, so that call must use the
        /// same count as the request.
        /// </summary>
        static public void UpdateIdolInfo(GameMsg_S2C_StarShow_SupportRes msg)
        {
            if (m_StarShowIdolInfo != null)
            {
                List<StarShowIdolOnlineInfo> tmp = m_StarShowIdolInfo.m_StarShowIdolOnlineInfoList;
                if (tmp != null)
                {                    
                    for (int i = 0; i < tmp.Count; i++)
                    {
                        if (tmp[i].m_nRoleId == msg.m_nSupportRoleID)
                        {
                            tmp[i].m_nScore += (uint)msg.m_nChangeScore;
                            if (msg.SupportType == 0)
                            {
                                tmp[i].m_nPraise += sSupportCount;
                            }
                            else
                            {
                                tmp[i].m_nFlower += sSupportCount;
                            }                            
                            break;
                        }
                    }                   
                }
            }
        }

        /// <summary>
        /// Online idols come first, ascending by rank, and offline idols follow in their existing
        /// order. The result is the stored list itself, cleared and refilled, so the stored order
        /// changes too. It returns a new empty list when no idol data is held.
        /// </summary>
        static public List<StarShowIdolOnlineInfo> GetIdolListSorted()
        {
            List<StarShowIdolOnlineInfo> list = new List<StarShowIdolOnlineInfo>();
            List<StarShowIdolOnlineInfo> tmpOnlineList = new List<StarShowIdolOnlineInfo>();
            List<StarShowIdolOnlineInfo> tmpOfflineList = new List<StarShowIdolOnlineInfo>();

            if (m_StarShowIdolInfo != null && m_StarShowIdolInfo.m_StarShowIdolOnlineInfoList != null)
            {
                list = m_StarShowIdolInfo.m_StarShowIdolOnlineInfoList;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].IsOnline)
                    {
                        tmpOnlineList.Add(list[i]);
                    }
                    else
                    {
                        tmpOfflineList.Add(list[i]);
                    }
                }
            }
            
            tmpOnlineList.Sort((StarShowIdolOnlineInfo a, StarShowIdolOnlineInfo b) =>
                        {
                            return a.m_nRank.CompareTo(b.m_nRank);
                        });

            list.Clear();
            list.AddRange(tmpOnlineList);
            list.AddRange(tmpOfflineList);

            return list;
        }

        /// <summary>
        /// Removes the first entry with this role id. It needs idol info and its list to be loaded.
        /// </summary>
        static public void DeleteIdol(uint roleId)
        {
            List<StarShowIdolOnlineInfo> donwloadList = m_StarShowIdolInfo.m_StarShowIdolOnlineInfoList;
            for (int i = 0; i < donwloadList.Count; i++)
            {
                if (donwloadList[i].m_nRoleId == roleId)
                {
                    donwloadList.Remove(donwloadList[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// Compares the player's balance of the currency type named by DeleteIdolCurrency against
        /// its amount: diamond uses Pt, money uses Money, bound diamond uses PtBind. A null cost
        /// always passes. An unknown type or a missing player or attributes gives false.
        /// </summary>
        static public bool IsCurrencyEnough()
        {
            bool bIsEnough = false;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (DeleteIdolCurrency != null)
            {
                if (mainPlayer != null && mainPlayer.RoleAttr != null)
                {
                    if (DeleteIdolCurrency.Type == (byte)EMONEY_TYPE.DIAMOND)
                    {
                        if (mainPlayer.RoleAttr.Pt >= DeleteIdolCurrency.Amount)
                        {
                            bIsEnough = true;
                        }
                    }
                    else if (DeleteIdolCurrency.Type == (byte)EMONEY_TYPE.MONEY)
                    {
                        if (mainPlayer.RoleAttr.Money >= DeleteIdolCurrency.Amount)
                        {
                            bIsEnough = true;
                        }
                    }
                    else if (DeleteIdolCurrency.Type == (byte)EMONEY_TYPE.DIAMOND_BIND)
                    {
                        if (mainPlayer.RoleAttr.PtBind >= DeleteIdolCurrency.Amount)
                        {
                            bIsEnough = true;
                        }
                    }
                }
            }
            else
            {
                bIsEnough = true;
            }
            return bIsEnough;
        }

        static public void SerializeFunInfo(StarShowFunInfo funInfo)
        {
            m_StarShowMyFunInfo = funInfo;
        }

        static public StarShowFunInfo GetFunInfo()
        {
            return m_StarShowMyFunInfo;
        }

        /// <summary>
        /// Online fans come first, then offline fans, each group ordered by SortFansData. Like
        /// GetIdolListSorted, it clears and refills the stored list in place. It returns a new
        /// empty list when no fan data is held.
        /// </summary>
        static public List<StarShowFunOnlineInfo> GetFunList()
        {
            List<StarShowFunOnlineInfo> list = new List<StarShowFunOnlineInfo>();
            if (m_StarShowMyFunInfo != null && m_StarShowMyFunInfo.m_FunInfoList != null)
            {
                List<StarShowFunOnlineInfo> hasOnlineList = new List<StarShowFunOnlineInfo>();
                List<StarShowFunOnlineInfo> noOnlineList = new List<StarShowFunOnlineInfo>();

                list = m_StarShowMyFunInfo.m_FunInfoList;
                //分离
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].IsOnline)
                    {
                        hasOnlineList.Add(list[i]);
                    }
                    else
                    {
                        noOnlineList.Add(list[i]);
                    }
                }

                
                SortFansData(hasOnlineList);
                SortFansData(noOnlineList);

                
                //粉丝合计
                list.Clear();
                list.AddRange(hasOnlineList);
                list.AddRange(noOnlineList);
            }
            
            return list;
        }

        /// <summary>
        /// Orders fans by type descending, then by flowers descending, then by praise descending.
        /// Example: two fans of equal type with 5 and 9 flowers put the 9-flower fan first; on
        /// equal flowers the one with more praise leads.
        /// </summary>
        static private void SortFansData(List<StarShowFunOnlineInfo> fansList)
        {
            fansList.Sort((StarShowFunOnlineInfo a, StarShowFunOnlineInfo b) =>
            {
                if (a.m_nType == b.m_nType)
                {
                    if (b.m_nFlower == a.m_nFlower)
                    {
                        return b.m_nPraise.CompareTo(a.m_nPraise);

                    }
                    else
                    {
                        return b.m_nFlower.CompareTo(a.m_nFlower);
                    }
                }
                else
                {
                    return b.m_nType.CompareTo(a.m_nType);
                }
            });
        }

        static public void AddUpdateSuggestInfoToDictionary(EStarShowSuggestType suggestType, StarShowIdolInfo suggestInfo)
        {
            if (m_StarShowSuggestDic == null)
            {
                m_StarShowSuggestDic = new Dictionary<EStarShowSuggestType, StarShowIdolInfo>();
            }

            if (!m_StarShowSuggestDic.ContainsKey(suggestType))
            {
                m_StarShowSuggestDic.Add(suggestType, suggestInfo);
            }
            else
            {
                m_StarShowSuggestDic[suggestType] = suggestInfo;
            }
        }

        /// <summary>
        /// Returns null both when nothing has been stored yet and when this type has no entry.
        /// </summary>
        static private StarShowIdolInfo GetSuggestInfo(EStarShowSuggestType suggestType)
        {
            StarShowIdolInfo info = null;
            if (m_StarShowSuggestDic == null)
            {
                return info;
            }
            
            m_StarShowSuggestDic.TryGetValue(suggestType, out info);
            
            return info;
        }


        /// <summary>
        ///  获取排序数据
        /// </summary>
        /// <suggestType>数据类型</suggestType>
        static public List<StarShowIdolOnlineInfo> GetSuggestSoftedListByType(EStarShowSuggestType suggestType)
        {
            List<StarShowIdolOnlineInfo> list = new List<StarShowIdolOnlineInfo>();
            StarShowIdolInfo info = GetSuggestInfo(suggestType);
            if (info != null)
            {
                list = info.m_StarShowIdolOnlineInfoList;

                if (list != null)
                {
                    list.Sort((StarShowIdolOnlineInfo a, StarShowIdolOnlineInfo b) =>
                    {
                        return b.m_nScore.CompareTo(a.m_nScore);
                    });
                }
            }
            
            return list;
        }

        /// <summary>
        /// Picks the suggestion list from the current view type: friend, new star or super star.
        /// Any other view patches nothing. It adds the score change to the supported role, and
        /// increments its fan count only when the result made the player a fan or a super fan.
        /// </summary>
        static public void UpdateSuggestData(GameMsg_S2C_StarShow_SupportRes msg)
        {
            StarShowIdolInfo info = null;
            if (sCurrentViewType == EStarShowSignUpViewType.SuggestFriendView)
            {
                info = StarShowSignInfoData.GetSuggestInfo(EStarShowSuggestType.EStarShowSuggestType_Friend);
            }
            else if (sCurrentViewType == EStarShowSignUpViewType.SuggestNewStarView)
            {
                info = StarShowSignInfoData.GetSuggestInfo(EStarShowSuggestType.EStarShowSuggestType_NewStar);
            }
            else if (sCurrentViewType == EStarShowSignUpViewType.SuggextSuperStarView)
            {
                info = StarShowSignInfoData.GetSuggestInfo(EStarShowSuggestType.EStarShowSuggestType_SuperStar);
            }

            if (info != null)
            {
                List<StarShowIdolOnlineInfo> tmpList = info.m_StarShowIdolOnlineInfoList;
                if (tmpList != null)
                {
                    for (int i = 0; i < tmpList.Count; i++)
                    {
                        if (msg.m_nSupportRoleID == tmpList[i].m_nRoleId)
                        {
                            tmpList[i].m_nScore += (uint)msg.m_nChangeScore;

                            if (msg.SupportRes == EStarShowSupportRes.Suc_BecomeFun || msg.SupportRes == EStarShowSupportRes.Suc_BecomeSuper)
                            {
                                tmpList[i].m_nFunsCount++;
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes effect only for a sync-static-data message. Any other message type is ignored and
        /// the previous values stay.
        /// </summary>
        static public void SerializePraiseFlower(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_SyncStaticData synStaticData = Msg as GameMsg_S2C_StarShow_SyncStaticData;
            if (synStaticData != null)
            {               
                sBasePraiseCount = synStaticData.m_nBaseLikeCount;
                sCurPraiseCount = synStaticData.m_nCurLikeCount;
                sPraiseUseItemNum = synStaticData.m_nLikeUseItemNum;
                sFlowerUseMoneyNum = synStaticData.m_nFlowerUseMoney;
                sDeleteIdolCurrency = synStaticData.m_DeleteIdolCurrency;
                sMinFashionForFlower = synStaticData.m_nMinFashionForFlower;
            }
        }

        /// <summary>
        /// 跨天更新
        /// </summary>
        static public void SerializeSyncRefresh()
        {
            sCurPraiseCount = 0;
        }

        /// <summary>
        /// 当日剩余可赞数
        /// </summary>
        static public int MaxStarShowPraiseCount
        {
            get
            {
                ushort nStarShowExtraLikeCount = 0;
                //找到基础值
                nStarShowExtraLikeCount = sBasePraiseCount;
                //添加额外的值：     
                VIPData visualData = VIPData.Instance;
                if (visualData != null)
                {
                    CVIPInfo myVIPInfo = visualData.VIPInfo;
                    if(myVIPInfo !=null && myVIPInfo.m_bValid == true)
                    {
                       CVIPPrivilegeInfo vipPriInfo  = visualData.GetVIPPrivilegeInfoByLevel(myVIPInfo.m_nLevel);
                       if (vipPriInfo != null)
                       {
                           nStarShowExtraLikeCount += vipPriInfo.m_nStarShowExtraLikeCount;
                       }
                    }
                }                
                //减去当日已赞数
                return nStarShowExtraLikeCount - sCurPraiseCount;
            }
        }

        /// <summary>
        /// 得到单次操作的花费
        /// </summary>
        /// <param name="supportType">操作类型</param>
        /// <param name="supportCount">操作数量</param>
        /// <returns>花费</returns>
        static public int GetSingleOperationCost(EStarShowSupportType supportType, short supportCount)
        {
            int cost = 0;
            switch (supportType)
            {
                case EStarShowSupportType.Praise:
                    cost = supportCount * sPraiseUseItemNum;
                    break;
                case EStarShowSupportType.Flower:
                    cost = supportCount * sFlowerUseMoneyNum;
                    break;
                default:
                    cost = 0;
                    break;
            }

            return cost;
        }

        /// <summary>
        /// Needs the main player to be present. It compares fashion value with the minimum synced
        /// for sending flowers.
        /// </summary>
        static public bool IsFashionEnough()
        {
            bool isEnough = false;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer.RoleAttr.FashionValue >= sMinFashionForFlower)
            {
                isEnough = true;
            }
            return isEnough;
        }

        /// <summary>
        /// 是否点赞/送花物品够用
        /// </summary>
        /// <param name="supportType">点赞/送花</param>
        /// <param name="count">操作数量</param>
        /// <returns>是否够用</returns>
        static public bool IsEnough(EStarShowSupportType supportType, int count)
        {
            bool isEnough = false;
            sSupportCount = count;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (supportType == EStarShowSupportType.Praise)
            {
                if (StarShowData.GetFriendCardCount() >= count * sPraiseUseItemNum)
                {
                    isEnough = true;
                }
            }
            else
            {
                if (mainPlayer.RoleAttr.Money >= count * sFlowerUseMoneyNum)
                {
                    isEnough = true;
                }
            }

            return isEnough;
        }

        /// <summary>
        /// 跟新点赞
        /// </summary>
        static public void UpdatePraiseCount()
        {
            // Adds the count recorded by the last SendSupportMsg, so it belongs after that
            // request's success. The sum wraps as a ushort.
            sCurPraiseCount = (ushort)(sCurPraiseCount + mUseCount);
        }

        static public DeleteIdolCurrency DeleteIdolCurrency
        {
            get { return sDeleteIdolCurrency; }
        }

        /// <summary>
        /// Both lookups need the lists built by HandleActionData; after ClearData they are null.
        /// </summary>
        static public bool ActionIsUnlock( byte actionID)
        {
            return sUnlockActionsList.Contains(actionID);
        }

        static public bool IsActionSelected(byte actionID)
        {
            return sUseingActionList.Contains(actionID);
        }

        /// <summary>
        /// Returns the matching selected action only when it has a non-zero duration. Entries
        /// blanked by DeleteActionData therefore return null, the same as unknown ids or types.
        /// </summary>
        static public StarShowActionInfo GetVoiceAction(EStarShowInteractionType interactionType, byte actionID )
        {
            if (mInteractionDic.ContainsKey(interactionType))
            {
                List<StarShowActionInfo> list = new List<StarShowActionInfo>();
                list = mInteractionDic[interactionType];
                for (int i = 0; i < list.Count; i++)
                {
                    if (actionID == list[i].m_nActionID)
                    {
                        if (list[i].m_nDuration == 0)
                        {
                            return null;
                        }
                        else
                        {
                            return list[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Maps an action id range to its interaction type: 1–70 praise, 71–140 flowers, 141–210
        /// touch. 0 and 211 or more give None. Example: 75 gives Flowers.
        /// </summary>
        static public EStarShowInteractionType ActionType( byte m_nActionId)
        {
            if (m_nActionId > 0 && m_nActionId < 71)
            {
                return EStarShowInteractionType.Praised;
            }
            else if (m_nActionId > 70 && m_nActionId < 141)
            {
                return EStarShowInteractionType.Flowers;
            }
            else if (m_nActionId > 140 && m_nActionId < 211)
            {
                return EStarShowInteractionType.Touch;
            }
            return EStarShowInteractionType.None;
        }

        /// <summary>
        /// Rebuilds the interaction buckets from the sign info. The dictionary is cleared first, so
        /// the three Add calls cannot hit an existing key. An action whose id maps to None is
        /// marked in use but goes into no bucket, so SendSelectActionsReq will not send it.
        /// </summary>
        static private void HandleActionData()
        {
            if (mInteractionDic == null)
            {
                mInteractionDic = new Dictionary<EStarShowInteractionType, List<StarShowActionInfo>>();
            }
            if (sUnlockActionsList == null)
            {
                sUnlockActionsList = new List<byte>();
            }
            if (sUseingActionList == null)
            {
                sUseingActionList = new List<byte>();
            }

            mInteractionDic.Clear();
            sUnlockActionsList.Clear();
            sUseingActionList.Clear();

           
            // The clear above runs before this reassignment, so it empties whatever list object
            // was held before, not the new one.
            sUnlockActionsList = m_StarShowSignInfo.m_SetUnlockActionsList;
            List<StarShowActionInfo> praisedList = new List<StarShowActionInfo>();
            List<StarShowActionInfo> flowerList = new List<StarShowActionInfo>();
            List<StarShowActionInfo> touchList = new List<StarShowActionInfo>();
            for (int i = 0; i < m_StarShowSignInfo.m_SetActionsList.Count; i++)
            {
                sUseingActionList.Add(m_StarShowSignInfo.m_SetActionsList[i].m_nActionID);
                EStarShowInteractionType eType = ActionType(m_StarShowSignInfo.m_SetActionsList[i].m_nActionID);
                if (eType == EStarShowInteractionType.Praised)
                {
                    praisedList.Add(m_StarShowSignInfo.m_SetActionsList[i]);
                }
                else if (eType == EStarShowInteractionType.Flowers)
                {
                    flowerList.Add(m_StarShowSignInfo.m_SetActionsList[i]);
                }
                else if (eType == EStarShowInteractionType.Touch)
                {
                    touchList.Add(m_StarShowSignInfo.m_SetActionsList[i]);
                }
            }
            mInteractionDic.Add(EStarShowInteractionType.Praised, praisedList);
            mInteractionDic.Add(EStarShowInteractionType.Flowers, flowerList);
            mInteractionDic.Add(EStarShowInteractionType.Touch, touchList);
        }

        /// <summary>
        /// Each interaction type holds at most three selected actions. A type with no bucket is
        /// always allowed.
        /// </summary>
        static public bool IsCanAddActionToActionData(EStarShowInteractionType interactionType, byte actionID)
        {
            List<StarShowActionInfo> list = new List<StarShowActionInfo>();
            if (mInteractionDic.ContainsKey(interactionType))
            {
                list = mInteractionDic[interactionType];
                return list.Count < 3;
            }
            return true;
        }

        /// <summary>
        /// Replaces an existing entry with the same id by removing it and appending the new one at
        /// the end. An unseen type gets a new bucket. The three-per-type limit is checked only by
        /// IsCanAddActionToActionData, not here.
        /// </summary>
        static public void AddUpdateActionData(EStarShowInteractionType interactionType, StarShowActionInfo actionInfo)
        {
            if (!sUseingActionList.Contains(actionInfo.m_nActionID))
            {
                sUseingActionList.Add(actionInfo.m_nActionID);
            }
            if (mInteractionDic.ContainsKey(interactionType))
            {
                List<StarShowActionInfo> list = new List<StarShowActionInfo>();
                list = mInteractionDic[interactionType];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].m_nActionID == actionInfo.m_nActionID)
                    {
                        list.Remove(list[i]);
                        break;
                    }
                }
                list.Add(actionInfo);
                mInteractionDic[interactionType] = list;
            }
            else
            {
                List<StarShowActionInfo> list = new List<StarShowActionInfo>();
                list.Add(actionInfo);
                mInteractionDic.Add(interactionType, list);
            }
        }

        /// <summary>
        /// Drops the action both from the in-use ids and from its type's bucket. An unknown id
        /// leaves both unchanged.
        /// </summary>
        static public void CanceActionData(EStarShowInteractionType interactionType, byte actionID)
        {
            sUseingActionList.Remove(actionID);
            if (mInteractionDic.ContainsKey(interactionType))
            {
                List<StarShowActionInfo> list = new List<StarShowActionInfo>();
                list = mInteractionDic[interactionType];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].m_nActionID == actionID)
                    {
                        list.Remove(list[i]);
                        break;
                    }
                }
                mInteractionDic[interactionType] = list;
            }
        }

        /// <summary>
        /// Keeps the entry and its in-use id but zeroes its duration and clears its voice id.
        /// GetVoiceAction then returns null for it, and SendSelectActionsReq still sends it.
        /// </summary>
        static public void DeleteActionData(EStarShowInteractionType interactionType, byte actionID)
        {
            if (mInteractionDic.ContainsKey(interactionType))
            {
                List<StarShowActionInfo> list = new List<StarShowActionInfo>();
                list = mInteractionDic[interactionType];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].m_nActionID == actionID)
                    {
                        list[i].m_nDuration = 0;
                        list[i].m_strVoiceID = string.Empty;
                        break;
                    }
                }
                mInteractionDic[interactionType] = list;
            }
        }

        /// <summary>
        /// Appends without a duplicate check, into the list shared with the sign info.
        /// </summary>
        static public void AddUnlockAction(byte actionID)
        {
            sUnlockActionsList.Add(actionID);            
        }

        /// <summary>
        /// Splits the configured actions for this type. Unlocked or never-locked actions become
        /// selected or unselected; the rest are locked. Locked actions whose use type matches the
        /// player's gender (Male for a boy, Female otherwise) are moved into a separate group. The
        /// remaining locked ones are sorted by m_nUsedType. The final order is selected,
        /// unselected, matching-gender locked, then other locked.
        /// </summary>
        static public List<CStarShowActionInfo> GetSortedActionList(EStarShowInteractionType interactionType)
        {
             //获取静态数据
            List<CStarShowActionInfo> configAcitonList = StarShowFanDataMgr.GetActionInfoList(interactionType);

            List<CStarShowActionInfo> selectedActionList = new List<CStarShowActionInfo>();
            List<CStarShowActionInfo> unSelectActionList = new List<CStarShowActionInfo>();
            List<CStarShowActionInfo> lockedActionList = new List<CStarShowActionInfo>();

            for (int i = 0; i < configAcitonList.Count; i++)
            {
                if (ActionIsUnlock(configAcitonList[i].ActionID) || !configAcitonList[i].Locked)
                {
                    if (IsActionSelected(configAcitonList[i].ActionID))
                    {
                        selectedActionList.Add(configAcitonList[i]);
                    }
                    else
                    {
                        unSelectActionList.Add(configAcitonList[i]);
                    }                   
                }
                else
                {
                    lockedActionList.Add(configAcitonList[i]);
                }
            }

            //获取类型数据
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;

            //分出不可用数据
            List<CStarShowActionInfo> removeActionList = new List<CStarShowActionInfo>();
            for (int i = 0; i < lockedActionList.Count; i++)
            {
                if (mainPlayer.RoleAttr.IsBoy)
                {
                    if (lockedActionList[i].ActionUseType == EStarShowActionUseType.Male)
                    {
                        removeActionList.Add(lockedActionList[i]);
                    }
                }
                else
                {
                    if (lockedActionList[i].ActionUseType == EStarShowActionUseType.Female)
                    {
                        removeActionList.Add(lockedActionList[i]);
                    }
                }
            }
            for (int i = 0; i < removeActionList.Count; i++)
            {
                lockedActionList.Remove(removeActionList[i]);
            }
            //锁阵列数据数据排序
            lockedActionList.Sort((CStarShowActionInfo a, CStarShowActionInfo b) =>
            {
                return a.m_nUsedType.CompareTo(b.m_nUsedType);
            });

            //排序：已选->未选->锁
            List<CStarShowActionInfo> sortedActionList = new List<CStarShowActionInfo>();
            sortedActionList.AddRange(selectedActionList);
            sortedActionList.AddRange(unSelectActionList);
            // The gender-matched locked group is not sorted and is placed ahead of the other
            // locked actions.
            sortedActionList.AddRange(removeActionList);
            sortedActionList.AddRange(lockedActionList);

            return sortedActionList;
        }

        /// <summary>
        /// Must run before SerializeSynctionRoleActionData and UpdateSuggestData, which both key
        /// off this value.
        /// </summary>
        static public void SyncViewType(EStarShowSignUpViewType viewType)
        {
            sCurrentViewType = viewType;
        }

        /// <summary>
        /// Stores the role-to-actions map under the current view, replacing any earlier map for
        /// that view.
        /// </summary>
        static public void SerializeSynctionRoleActionData(Dictionary<uint, List<StarShowActionInfo>> nRolesActionList)
        {
            if (sRoleOwnActionDic == null)
            {
                sRoleOwnActionDic = new Dictionary<EStarShowSignUpViewType, Dictionary<uint, List<StarShowActionInfo>>>();
            }            
            if (sRoleOwnActionDic.ContainsKey(sCurrentViewType))
            {
                sRoleOwnActionDic[sCurrentViewType] = nRolesActionList;
            }
            else
            {
                sRoleOwnActionDic.Add(sCurrentViewType, nRolesActionList);
            }
        }

        static public List<StarShowActionInfo> GetOwnActionListAtCurrentView( uint roleID )
        {
            return GetOwnActionList(sCurrentViewType, roleID);
        }

        /// <summary>
        /// Returns a new empty list when nothing is stored for the view. When the view exists but
        /// the role does not, TryGetValue sets the result to null.
        /// </summary>
        static private List<StarShowActionInfo> GetOwnActionList(EStarShowSignUpViewType viewType, uint roleID)
        {
            List<StarShowActionInfo> list = new List<StarShowActionInfo>();
            if (sRoleOwnActionDic != null && sRoleOwnActionDic.ContainsKey(viewType))
            {
                sRoleOwnActionDic[viewType].TryGetValue(roleID, out list);
            }          
            return list;
        }

        /// <summary>
        /// Chooses the guide big step from the player's finished guides: Max when step 3 is done,
        /// else SignUp, CheckInfo or PlayIdol for the first unfinished step. If no main player is
        /// present, the previous big step is kept. Any unfinished guide is cancelled to None when
        /// another star show guide is running or the state is not SigningUp. The small step is then
        /// reset to the big step's entry step.
        /// </summary>
        static public void SerializeSignUpGuideData()
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                if (player.RoleAttr.HasFinishGuide(GuideType.StarShowGuide_Step3))
                {
                    sCurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.Max;
                }
                else if (!player.RoleAttr.HasFinishGuide(GuideType.StarShowGuide_Step1))
                {
                    sCurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.SignUp;
                    // A player who already signed up goes through the setter with SignUp while
                    // SignUp is current, which reports guide step 1 as finished. The field is then
                    // set to CheckInfo directly, so no second report is sent.
                    if (StarShowData.HasSignUp)
                    {
                        CurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.SignUp;
                        sCurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.CheckInfo;
                    }
                }
                else if (!player.RoleAttr.HasFinishGuide(GuideType.StarShowGuide_Step2))
                {
                    sCurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.CheckInfo;
                }
                else if (!player.RoleAttr.HasFinishGuide(GuideType.StarShowGuide_Step3))
                {
                    sCurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.PlayIdol;
                }
            }

            if (sCurrentStarShowSignUpGuideBigStep != EStarShowSignUpGuideBigStep.Max)
            {
                if (StarShowData.IsGuiding())
                {
                    sCurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.None;
                }
                else if(StarShowData.State != StarShowState.SigningUp)
                {                    
                    sCurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.None;
                }
            }
             CurrentStarShowSignUpGuideSmallStep = GetCurrentSmallStep();
        }

        /// <summary>
        /// True only for SignUp, CheckInfo and PlayIdol; None and Max both mean no guide is shown.
        /// </summary>
        static public bool SignUpIsGuiding()
        {
            return sCurrentStarShowSignUpGuideBigStep != EStarShowSignUpGuideBigStep.None && sCurrentStarShowSignUpGuideBigStep != EStarShowSignUpGuideBigStep.Max;
        }

        static public void RevertGuideToStep( EStarShowSignUpGuideStep step)
        {
            CurrentStarShowSignUpGuideSmallStep = step;
        }

        static public bool IsTargetGuideBigStep(EStarShowSignUpGuideBigStep step)
        {
            return CurrentStarShowSignUpGuideSmallStep != EStarShowSignUpGuideStep.None && CurrentStarShowSignUpGuideBigStep == step;           
        }

        /// <summary>
        /// Matches on the end of the small step's enum name, so a suffix shared by several step
        /// names matches all of them.
        /// </summary>
        static public bool IsGuideToNext(string endStr)
        {
            if (sCurrentStarShowSignUpGuideSmallStep.ToString().EndsWith(endStr))
            {
                return true;
            }
            return false;
        }

        static public EStarShowSignUpGuideBigStep CurrentStarShowSignUpGuideBigStep
        {
            get
            {
                return sCurrentStarShowSignUpGuideBigStep;
            }
            // The report concerns the step being left, not the new value. Leaving SignUp,
            // CheckInfo or PlayIdol sends the matching guide-finish request and broadcasts the
            // matching QuestFunction id. Once the big step is Max, nothing is sent.
            private set
            {
                //完成信息
                if (sCurrentStarShowSignUpGuideBigStep != EStarShowSignUpGuideBigStep.Max)
                {
                    GameMsg_C2S_RequestGuideFinish reqMsg = new GameMsg_C2S_RequestGuideFinish();
                    Data.MiShu.CompleteUseFunction function = Data.MiShu.CompleteUseFunction.UF_None;
                    if (sCurrentStarShowSignUpGuideBigStep == EStarShowSignUpGuideBigStep.SignUp)
                    {
                        reqMsg.mGuideType = (uint)GuideType.StarShowGuide_Step1;
                        function = Data.MiShu.CompleteUseFunction.UF_StarShowGuideStep1;
                    }
                    else if (sCurrentStarShowSignUpGuideBigStep == EStarShowSignUpGuideBigStep.CheckInfo)
                    {
                        reqMsg.mGuideType = (uint)GuideType.StarShowGuide_Step2;
                        function = Data.MiShu.CompleteUseFunction.UF_StarShowGuideStep2;
                    }
                    else if (sCurrentStarShowSignUpGuideBigStep == EStarShowSignUpGuideBigStep.PlayIdol)
                    {
                        reqMsg.mGuideType = (uint)GuideType.StarShowGuide_Step3;
                        function = Data.MiShu.CompleteUseFunction.UF_StarShowGuideStep3;
                    }
                    
                    if (sCurrentStarShowSignUpGuideBigStep != EStarShowSignUpGuideBigStep.Max)
                    {
                        NetworkMgr.SendMsg(reqMsg);
                        Messenger<uint>.Broadcast("QuestFunction", (uint)function);
                    }
                }
                sCurrentStarShowSignUpGuideBigStep = value;
            }
        }

        static public EStarShowSignUpGuideStep CurrentStarShowSignUpGuideSmallStep
        {
            get
            {
                return sCurrentStarShowSignUpGuideSmallStep;
            }
            private set
            {
                sCurrentStarShowSignUpGuideSmallStep = value;
            }
        }

        /// <summary>
        /// All guide steps except None, in Enum.GetValues order, which follows the enum's
        /// underlying values. Built once and cached.
        /// </summary>
        static public List<EStarShowSignUpGuideStep> SortStarShowSignUpGuideList
        {
            get
            {
                if (sSortStarShowSignUpGuideList == null)
                {
                    sSortStarShowSignUpGuideList = new List<EStarShowSignUpGuideStep>();

                    foreach (EStarShowSignUpGuideStep step in System.Enum.GetValues(typeof(EStarShowSignUpGuideStep)))
                    {
                        if (step != EStarShowSignUpGuideStep.None)
                        {
                            sSortStarShowSignUpGuideList.Add(step);
                        }
                    }
                }
                return sSortStarShowSignUpGuideList;
            }
        }

        /// <summary>
        /// Advances the small step to the next entry. A step not in the list gives IndexOf -1, so
        /// it restarts at the first entry. Past the last entry, the big step becomes Max, which
        /// reports the current big step as finished, and the small step becomes None. Reaching
        /// PointSignInfo or ThreePointSwitchBtn moves the big step to CheckInfo or PlayIdol, which
        /// reports the previous big step through the setter.
        /// </summary>
        static public void NextSignUpGuide()
        {
            if (SortStarShowSignUpGuideList != null)
            {
                int index = sSortStarShowSignUpGuideList.IndexOf(CurrentStarShowSignUpGuideSmallStep) + 1;
                if (index < SortStarShowSignUpGuideList.Count)
                {
                    CurrentStarShowSignUpGuideSmallStep = SortStarShowSignUpGuideList[index];
                }
                else
                {
                    CurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.Max;
                    CurrentStarShowSignUpGuideSmallStep = EStarShowSignUpGuideStep.None;
                }

                if (sCurrentStarShowSignUpGuideSmallStep == EStarShowSignUpGuideStep.PointSignInfo)
                {
                    CurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.CheckInfo;
                }
                else if (sCurrentStarShowSignUpGuideSmallStep == EStarShowSignUpGuideStep.ThreePointSwitchBtn)
                {
                    CurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.PlayIdol;
                }                
            }
        }

        /// <summary>
        /// Entry small step for each big step. None and Max both map to None.
        /// </summary>
        static private EStarShowSignUpGuideStep GetCurrentSmallStep()
        {
           EStarShowSignUpGuideStep returnStep = EStarShowSignUpGuideStep.None;
            
           if (sCurrentStarShowSignUpGuideBigStep == EStarShowSignUpGuideBigStep.SignUp)
           {
               returnStep = EStarShowSignUpGuideStep.SignUp;
           }
           else if (sCurrentStarShowSignUpGuideBigStep == EStarShowSignUpGuideBigStep.CheckInfo)
           {
               returnStep = EStarShowSignUpGuideStep.PointSignInfo;
           }
           else if (sCurrentStarShowSignUpGuideBigStep == EStarShowSignUpGuideBigStep.PlayIdol)
           {
               returnStep = EStarShowSignUpGuideStep.ThreePointSwitchBtn;
           }
           else
           {
               returnStep = EStarShowSignUpGuideStep.None;
           }
           return returnStep;
        }


        /// <summary>
        /// Resets the per-session sign-up data. Popularity data, guide state, the synced praise and
        /// cost values, sSupportCount and mNewIdolCount are not touched here; ClearPopularityData
        /// and ClearGuideData cover the first two.
        /// </summary>
        static public void ClearData()
        {
            m_StarShowSignInfo = null;
            m_StarShowIdolInfo = null;
            m_StarShowMyFunInfo = null;
            m_StarShowSuggestDic = null;
            sCurrentViewType = EStarShowSignUpViewType.None;
            sRoleOwnActionDic = null;
            mUseCount = 0;

            //interaction Data
            mInteractionDic = null;
            sUseingActionList = null;
            sUnlockActionsList = null;

            mGlobalActionVoiceState = false;
        }

        static public void ClearGuideData()
        {
            sCurrentStarShowSignUpGuideBigStep = EStarShowSignUpGuideBigStep.None;
            sCurrentStarShowSignUpGuideSmallStep = EStarShowSignUpGuideStep.None;
        }

        /// <summary>
        /// 得到离线时间
        /// </summary>
        static public string GetOffLineStr(uint time)
        {
            string str = null;
            
            GameTime gt = new GameTime(CommonFunc.ConvertDateTimeToSecond(System.DateTime.Now) - time);
            if (gt != null)
            {
                if (gt.Day > 7)
                {
                    str = SystemTips.GetTipsContent("StarShow_OfflineMax");
                }
                else if (gt.Day > 0)
                {
                    str = gt.Day.ToString() + SystemTips.GetTipsContent("All_Day");
                }
                else
                {
                    str = gt.ToString();
                }
            }

            return SystemTips.GetTipsContent("StarShow_MementOffline") + str;
        }

        /// <summary>
        /// 获取动作功能语音开关
        /// </summary>
        static public bool IsVoiceOpen()
        {
            // Voice plays only when the system voice function is on and the config flag read at
            // SerializeSignInfo is also on.
            return SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Voice) && mGlobalActionVoiceState;
        }
        
        /// <summary>
        /// Returns StarShowData's state whenever it is not None; the locally set value is only a
        /// fallback.
        /// </summary>
        static public StarShowState State
        {
            get
            {
                if (StarShowData.State != StarShowState.None)
                {
                    return StarShowData.State;
                }
                else
                {
                    return mStarShowState;
                }
            }
            set
            {
                mStarShowState = value;
            }
        }

        static public string ConvertIntToString(uint num)
        {
            return ConvertIntToString((int)num);
        }

        static public string ConvertIntToString(int num)
        {
            return ConvertIntToString(num, 10000);
        }
        
        /// <summary>
        /// Divides by digit (10000 by default). At 1 or more the value is formatted to one decimal
        /// inside the StarShow_Wan_Txt tip; otherwise the plain number is returned. Example: 123456
        /// gives 12.3456, shown as 12.3 inside the tip, while 9999 stays "9999".
        /// </summary>
        static public string ConvertIntToString(int num, int digit)
        {
            string str = string.Empty;
            float temp = num * (1.0f/digit);
            if (temp >= 1)
            {
                //万 mark
                str = SystemTips.GetTipsContent("StarShow_Wan_Txt", new string[] { string.Empty, temp.ToString("F01") });
            }
            else
            {
                str = num.ToString();
            }

            return str;
        }

        /// <summary>
        /// The switch is on only when the tip text parses as exactly 1. Unparsable text leaves num
        /// at 0, which means off.
        /// </summary>
        static private bool GetGlobalActionVoiceSwitchState()
        {
            int num = 0;
            int.TryParse(SystemTips.GetTipsContent("StarShowActionVoiceSwitch"),out num);
            return num == 1 ? true : false;
        }

        #region send message
        /// <summary>
        /// 主界面checkinfo
        /// </summary>
        static public void SendGetRoleSignUpInfoReq(uint roleId)
        {
            GameMsg_C2S_StarShow_GetRoleSignUpInfo msg = new GameMsg_C2S_StarShow_GetRoleSignUpInfo();
            msg.m_nRoleID = roleId;
            NetworkMgr.SendMsg(msg);
            // Each request below starts a wait on its matching response message type, except
            // SendSelectActionsReq, which starts no wait.
            MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_StarShow_GetRoleSignUpInfoRes);
        }

        /// <summary>
        /// 获取所有偶像信息
        /// </summary>
        static public void SendGetIdolsMsg()
        {
            GameMsg_C2S_StarShow_GetIdols msg = new GameMsg_C2S_StarShow_GetIdols();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_StarShow_GetIdolsRes);
        }

        /// <summary>
        /// 删除某个偶像
        /// </summary>
        static public void SendDeleteIdolMsg(uint roleId)
        {
            GameMsg_C2S_StarShow_DeleteIdol msg = new GameMsg_C2S_StarShow_DeleteIdol();
            msg.m_nIdolRoleID = roleId;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_StarShow_DeleteIdolRes);
        }

        /// <summary>
        /// 发送明星认购事物
        /// </summary>
        static public void SendGetSuggestIdolMsg(EStarShowSuggestType suggestType)
        {
            GameMsg_C2S_StarShow_GetSuggestIdol msg = new GameMsg_C2S_StarShow_GetSuggestIdol();
            msg.SuggestType = suggestType;
            // The request asks the server for at most 20 suggested idols.
            msg.m_nMaxCount = 20;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_StarShow_GetSuggestIdolRes);
        }

        /// <summary>
        /// 发送所有粉丝请求
        /// </summary>
        static public void SendGetFunsMsg()
        {
            GameMsg_C2S_StarShow_GetFuns msg = new GameMsg_C2S_StarShow_GetFuns();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_StarShow_GetFunsRes);
        }

        /// <summary>
        /// 送花/赞事务
        /// </summary>
        static public void SendSupportMsg(byte supportType, uint roleId, short count)
        {
            GameMsg_C2S_StarShow_Support msg = new GameMsg_C2S_StarShow_Support();
            msg.m_nSupportType = supportType;
            msg.m_nSupportRoleId = roleId;
            msg.m_nCount = count;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_StarShow_SupportRes);
            // Records the requested count for UpdatePraiseCount. It is stored after sending and
            // truncated to ushort, so a negative count wraps.
            mUseCount = (ushort)count;
        }

        static public void SendUnlockActionReq( byte actionID)
        {            
            GameMsg_C2S_StarShow_UnlockAction  req = new GameMsg_C2S_StarShow_UnlockAction();
            req.m_nActionID = actionID;
            NetworkMgr.SendMsg(req);
            MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_StarShow_UnLockActionRes);
        }

        /// <summary>
        /// 改变动作
        /// </summary>
        static public void SendSelectActionsReq()
        {
            GameMsg_C2S_StarShow_SelectActions req = new GameMsg_C2S_StarShow_SelectActions();            
            List<StarShowActionInfo> tmpActions = new List<StarShowActionInfo>();
            foreach (var item in mInteractionDic)
            {
                tmpActions.AddRange(item.Value);
            }
            req.m_listActions = tmpActions;
            NetworkMgr.SendMsg(req);
        }

        /// <summary>
        /// 收藏夹 人气度
        /// </summary>
        static public void SendGetPopularityInfosReq()
        {

            GameMsg_C2S_StarShow_GetPopularityInfos req = new GameMsg_C2S_StarShow_GetPopularityInfos();
            NetworkMgr.SendMsg(req);
            MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_StarShow_GetPopularityInfosRes);
        }

        /// <summary>
        /// request get popularity rewards
        /// </summary>
        /// <param name="popularityID">empopularitey</param>
        static public void SendGetPopularityRewardsReq(byte popularityID)
        {
            GameMsg_C2S_StarShow_GetPopularityRewards req = new GameMsg_C2S_StarShow_GetPopularityRewards();
            req.m_nPopularityID = popularityID;
            NetworkMgr.SendMsg(req);
            MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_StarShow_GetPopularityRewardsRes);
        }

        /// <summary>
        /// 主界面checkinfo
        /// </summary>
        static public void SendCheckMsg(uint roleId)
        {
            GameMsg_C2S_StarShow_GetRoleSignUpInfo msg = new GameMsg_C2S_StarShow_GetRoleSignUpInfo();
            msg.m_nRoleID = roleId;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.GameMsg_S2C_StarShow_GetRoleSignUpInfoRes);
        }
        #endregion
    }
}
