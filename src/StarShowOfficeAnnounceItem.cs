/*
 * Renders one official announcement in the star-show list: title, content, star level, type,
 * remaining time and a paged row of reward boxes. Show chooses between the guide announcement,
 * filled from StarShowData and tied to the controller's guide dock, and a regular one, filled from
 * static announce data and the info's reward dictionary. Rewards are flattened into one list and
 * shown m_Reward.Length at a time, with the prev and next handlers moving m_Page and redrawing.
 * Clicking the item opens the controller's detail view and completes the announcement-choice guide
 * step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Common;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network;

public class StarShowOfficeAnnounceItem : StarShowAnnItemBase
{
    [SerializeField]
    private Color32 m_TimeColor = Color.white;

    [SerializeField]
    private UILabel m_LblContent;

    [SerializeField]
    private UILabel m_LblTime;

    [SerializeField]
    private GameObject m_GoLeft;

    [SerializeField]
    private GameObject m_GoRight;

    [SerializeField]
    private StarShowAnnounceReward[] m_Reward;

    [SerializeField]
    private StarShowPage m_PageCtrl;

    [SerializeField]
    private Transform m_GuideDock;
    
    [SerializeField]
    private DragablePanelItemShow m_ItemShow;

    [SerializeField]
    private StarSpriteHelp m_Star;

    /// <summary>
    /// Controller passed to Show; the detail view and guide calls go through it.
    /// </summary>
    private StarShowAnnounceCtrl m_Ctrl;

    private StarShowOfficeAnnounceInfo m_CurInfo;

    private List<StarShowReward> m_AnnounceReward;

    /// <summary>
    /// Zero-based index of the reward page on display; reset to 0 by every Show.
    /// </summary>
    private byte m_Page = 0;

    /// <summary>
    /// Index of the last reward page. For example, 7 rewards in 3 boxes gives (7-1)/3 = 2, so pages
    /// 0 to 2. An empty list with 3 boxes gives -1/3 = 0, because integer division truncates toward
    /// zero.
    /// </summary>
    private int MaxPage
    {
        get
        {
            int max = 0;
            if (null != m_AnnounceReward && null != m_Reward)
            {
                max = (m_AnnounceReward.Count - 1) / m_Reward.Length;
            }
            return max;
        }
    }

    public void Show(StarShowOfficeAnnounceInfo announceInfo, StarShowAnnounceCtrl ctrl)
    {
        // m_CurInfo must be set before RefreshAnnouceInfo runs, since that method reads its type
        // for the title.
        m_CurInfo = announceInfo;
        m_Ctrl = ctrl;
        if (null != announceInfo)
        {
            IsLockAnn = announceInfo.m_IsLocked;

            string timeStr = null;
            if (announceInfo.m_IsGuide)
            {
                // Guide announcements carry no rewards, so every box is hidden; their star level
                // is passed as 255.
                m_AnnounceReward = null;
                RefreshAnnouceInfo(StarShowData.GetGuideAnnTitle(), StarShowData.GetGuideAnnContent(), 255);
                timeStr = StarShowData.GetGuideAnnDuration();

                if (null != m_Ctrl)
                {
                    m_Ctrl.ShowOfficeGuide(m_GuideDock);
                    if (null != m_ItemShow)
                    {
                        m_ItemShow.InitItem(m_Ctrl.PanelTL, m_Ctrl.PanelBR);
                    }
                }
            }
            else
            {
                PrideLor.Client.Data.StarShow.CStarShowDataMgr dataMgr = PrideLor.Client.Data.StaticData.StarShowDataMgr;
                if (null != dataMgr)
                {
                    // Title, content and level come from static data by announce id; if the lookup
                    // fails, those labels keep whatever they showed before.
                    PrideLor.Client.Data.StarShow.CStarShowAnnounceInfo dataInfo = dataMgr.GetAnnounceInfoById(announceInfo.m_nAnnounceId);
                    if (null != dataInfo)
                    {
                        RefreshAnnouceInfo(dataInfo.Title, dataInfo.Content, dataInfo.Level);
                    }
                }

                timeStr = GetTime(announceInfo);
                m_AnnounceReward = GetRewardList(announceInfo.m_RewardDic);
            }

            if (null != m_LblTime)
            {
                m_LblTime.text = timeStr;
            }
            SetAnnType(announceInfo.m_nType);

            m_Page = 0;
            RefreshReward();
        }
    }

    private string GetTime(StarShowOfficeAnnounceInfo info)
    {
        string time = null;
        if (null != info)
        {
            // Builds an NGUI hex colour tag from the RGB bytes, so white gives ffffff; [-] later
            // closes the tag.
            string strColor = m_TimeColor.r.ToString("x2") + m_TimeColor.g.ToString("x2") + m_TimeColor.b.ToString("x2");
            if (info.m_IsLocked)
            {
                time = "[" + strColor + "]" + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StarShow_LockedAnn_Time") + "[-]";
            }
            else
            {
                // Only nonzero day, hour and minute parts are appended, each number coloured; if
                // all three are zero, the result stays null.
                GameTime gameTime = new GameTime(info.m_nDuration);
                if (gameTime.Day > 0)
                {
                    time += "[" + strColor + "]" + gameTime.Day + "[-]" + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Day");
                }
                if (gameTime.Hour > 0)
                {
                    time += "[" + strColor + "]" + gameTime.Hour + "[-]" + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Hour");
                }
                if (gameTime.Minute > 0)
                {
                    time += "[" + strColor + "]" + gameTime.Minute + "[-]" + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Minute");
                }
            }
        }
        return time;
    }

    private List<StarShowReward> GetRewardList(Dictionary<StarShowRewardType, RewardItem> dictionary)
    {
        List<StarShowReward> rewardList = null;
        if (null != dictionary)
        {
            rewardList = new List<StarShowReward>();

            RewardItem reward = null;
            List<RewardItemElem> curRewardList = null;
            RewardItemElem element = null;
            StarShowReward starReward = null;
            // Walks reward types from Max down to 1, so type 0 is skipped and higher types come
            // first. Within a type, items come first, then money, then bind money, each added as
            // its own entry tagged with that type.
            for (StarShowRewardType type = StarShowRewardType.Max; type > 0; --type)
            {
                if (dictionary.ContainsKey(type))
                {
                    reward = dictionary[type];
                    if (null != reward)
                    {
                        curRewardList = reward.m_ListRewardItems;
                        if (null != curRewardList)
                        {
                            for (int i = 0; i < curRewardList.Count; ++i)
                            {
                                element = curRewardList[i];
                                if (null != element)
                                {
                                    starReward = new StarShowReward();
                                    starReward.m_Type = type;
                                    starReward.m_Item = new RewardItemOrMoney();
                                    starReward.m_Item.m_RewardItem = element;
                                    rewardList.Add(starReward);
                                }
                            }
                        }
                        if (reward.m_nMoney > 0)
                        {
                            starReward = new StarShowReward();
                            starReward.m_Type = type;
                            starReward.m_Item = new RewardItemOrMoney();
                            starReward.m_Item.m_nMoney = reward.m_nMoney;
                            rewardList.Add(starReward);
                        }
                        if (reward.m_nBindMoney > 0)
                        {
                            starReward = new StarShowReward();
                            starReward.m_Type = type;
                            starReward.m_Item = new RewardItemOrMoney();
                            starReward.m_Item.m_nBindMCoin = reward.m_nBindMoney;
                            rewardList.Add(starReward);
                        }
                    }
                }
            }
        }
        return rewardList;
    }

    private void RefreshReward()
    {
        if (null != m_Reward)
        {
            int rewardBoxCount = m_Reward.Length;
            StarShowReward reward = null;
            StarShowAnnounceReward announceReward = null;
            int index = 0;
            bool hasReward = null != m_AnnounceReward;
            for (int i = 0; i < rewardBoxCount; ++i)
            {
                reward = null;
                announceReward = m_Reward[i];
                if (null != announceReward)
                {
                    // Flat index of this box in the reward list: on page 1 with 3 boxes, box 2
                    // maps to 1*3+2 = 5. A box with no reward at its index is hidden.
                    index = m_Page * rewardBoxCount + i;
                    if (hasReward && index < m_AnnounceReward.Count)
                    {
                        reward = m_AnnounceReward[index];
                    }
                    if (null != reward)
                    {
                        announceReward.gameObject.SetActive(true);
                        announceReward.ShowItem(reward);
                    }
                    else
                    {
                        announceReward.gameObject.SetActive(false);
                    }
                }
            }
        }
        if (null != m_GoLeft)
        {
            m_GoLeft.SetActive(m_Page > 0);
        }
        if (null != m_GoRight)
        {
            m_GoRight.SetActive(m_Page < MaxPage);
        }
        if (null != m_PageCtrl)
        {
            // Passes the zero-based page together with the page count, MaxPage+1.
            m_PageCtrl.OnUpdatePage(m_Page, MaxPage + 1);
        }
    }

    private void RefreshStar(byte level)
    {
        if (null != m_Star)
        {
            m_Star.SetStars(level);
        }
    }

    private void RefreshAnnouceInfo(string title, string content, byte level)
    {
        SetTitle(title, m_CurInfo != null ? m_CurInfo.m_nType : PrideLor.Client.Common.StarShowAnnType.Normal);
        if (null != m_LblContent)
        {
            m_LblContent.text = content;
        }

        RefreshStar(level);
    }

    private void OnClick()
    {
        OnClickDetail();
    }
	
	private void OnClickDetail()
	{
	    if (null != m_Ctrl)
	    {
	        m_Ctrl.ShowDetail(m_CurInfo);
	        if (null != m_Ctrl)
	        {
	            // Opening the detail also completes the AnnChoose guide step for this item's guide
	            // dock.
	            m_Ctrl.FinishGuide(PrideLor.Client.Common.StarShowGuideStep.AnnChoose, m_GuideDock);
	        }
	    } 
	}

    private void OnClickPrev()
    {
        // Prev and next keep m_Page within 0..MaxPage and redraw only when the page actually
        // changes.
        if (m_Page > 0)
        {
            --m_Page;
            RefreshReward();
        }
    }

    private void OnClickNext()
    {
        if (m_Page < MaxPage)
        {
            ++m_Page;
            RefreshReward();
        }
    }
}
