/*
 * Shows the friend-picker panel for a star show announcement and keeps a working list of chosen
 * friends until the player confirms or backs out. Show copies the current choice and fills an
 * OverlappedGrid with filtered friends, passing this controller to each
 * StarShowAnnounceChooseItem. Each item then calls back into IsChecked and TryChange. TryChange
 * enforces the guide-mode, maximum-count and friend-card limits and refreshes the progress and
 * rare-rate labels. Closing hands either the list or null to the StarShowAnnounceDetailCtrl
 * through OnChooseFriends. Server messages can redraw the grid or force the panel shut.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;

public class StarShowAnnounceChooseCtrl : NetMonoBehaviour
{
    [SerializeField]
    UILabel m_LblFriendCard;

    [SerializeField]
    UILabel m_LblPassport;

    [SerializeField]
    UILabel m_LblRareRate;

    [SerializeField]
    OverlappedGrid m_FriendGrid;

    [SerializeField]
    StarShowGuideMgr m_StarShowGuideMgr;

    [SerializeField]
    Transform m_TransTL;

    [SerializeField]
    Transform m_TransBR;

    [SerializeField]
    Texture2D m_TexGuideNPC;

    /// <summary>
    /// Detail controller that opened the panel; it supplies CurInfo and receives the result.
    /// </summary>
    StarShowAnnounceDetailCtrl m_Ctrl;
    /// <summary>
    /// Working selection, a copy of the caller's list, so toggles only reach the caller on confirm.
    /// </summary>
    List<FriendInfo> m_FriendList;
    /// <summary>
    /// Extra star requirement, forwarded to the rare-rate calculation.
    /// </summary>
    int m_AddOnNeedStar;
    /// <summary>
    /// Upper bound on m_FriendList.Count, checked only when adding outside guide mode.
    /// </summary>
    int m_MaxCount;

    public Texture2D TexGuideNPC { get { return m_TexGuideNPC; } }
    public Transform TransTL { get { return m_TransTL; } }
    public Transform TransBR { get { return m_TransBR; } }

    void Start()
    {
        // Friend data updates redraw the grid, and an activity refresh closes the panel after a
        // tip.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_UpdateFriendData, OnUpdateFriendData);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_RefreshActivityRes, OnRefreshActivity);
    }

    public void Show(StarShowAnnounceDetailCtrl ctrl, List<FriendInfo> curChoose, int maxCount, int addOnNeedStar)
    {
        gameObject.SetActive(true);
        m_Ctrl = ctrl;
        m_AddOnNeedStar = addOnNeedStar;
        // A fresh list is built even when curChoose is null, so m_FriendList is non-null after
        // Show.
        m_FriendList = new List<FriendInfo>();
        if (curChoose != null)
        {
            m_FriendList.AddRange(curChoose);
        }
        RefreshFriendCard();
        RefreshRareRate();
        // Set before RefreshAllFriends builds the grid, since item clicks check against it in
        // TryChange.
        m_MaxCount = maxCount;
        RefreshAllFriends();
        // Dereferences ctrl.CurInfo directly, so Show expects a non-null ctrl with CurInfo set.
        m_LblPassport.text = StarShowData.GetPassportCountDes(ctrl.CurInfo.m_Cost);
    }

    private void RefreshFriendCard()
    {
        if (m_LblFriendCard != null)
        {
            int curCount = StarShowData.GetRequireFriendCardCount(m_Ctrl.CurInfo, m_FriendList);
            uint maxCount = StarShowData.GetFriendCardCount();
            // The tip receives the owned card count first and the required count second.
            string progress = SystemTips.GetTipsContent("All_Progress", null, maxCount.ToString(), curCount.ToString());
            m_LblFriendCard.text = progress;
        }
    }

    private void RefreshRareRate()
    {
        if (m_LblRareRate != null && m_Ctrl != null && m_Ctrl.CurInfo != null)
        {
            m_LblRareRate.text = StarShowData.GetAllRareRate(m_FriendList, m_Ctrl.CurInfo.m_nType, m_AddOnNeedStar) + SystemTips.GetTipsContent("All_PercentSign");
        }
    }

    void OnClickBack()
    {
        m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.AnnChooseFriend);
        // Null tells the detail controller the player cancelled, as opposed to confirming an empty
        // list.
        OnChoose(null);
    }

    void OnClickConfirm()
    {
         OnChoose(m_FriendList);
    }

    private void OnChoose(List<FriendInfo> choose)
    {
        gameObject.SetActive(false);
        if (m_Ctrl != null)
        {
            m_Ctrl.OnChooseFriends(choose);
        }
    }

    public bool IsChecked(FriendInfo friendInfo)
    {
        if (m_FriendList != null)
        {
            return m_FriendList.Contains(friendInfo);
        }
        return false;
    }

    /// <summary>
    /// isChecked is the item's state before the click, so true means remove and false means add. A
    /// true return tells the item to flip its checkmark.
    /// </summary>
    public bool TryChange(FriendInfo friendInfo, bool isChecked)
    {
        if (friendInfo == null)
        {
            Debug.LogError("StarShowAnnounceChooseCtrl.TryChange friendInfo can not be null");
            return false;
        }
        if (m_Ctrl == null)
        {
            Debug.LogError("StarShowAnnounceChooseCtrl.TryChange m_Ctrl can not be null");
            return false;
        }
        StarShowOfficeAnnounceInfo curInfo = m_Ctrl.CurInfo;
        // In a guide announcement only the guide NPC can be toggled. Its toggle skips the count
        // and card checks and the label refreshes.
        if (curInfo != null && curInfo.m_IsGuide)
        {
            // 只能选引导NPC
            if (friendInfo == StarShowData.GuideNPC)
            {
                if (isChecked)
                {
                    m_FriendList.Remove(friendInfo);
                }
                else
                {
                    m_FriendList.Add(friendInfo);
                }
                return true;
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_Guide_NotGuideNPC"));
                return false;
            }
        }
        else
        {
            if (isChecked)
            {
                if (m_FriendList != null)
                {
                    if (m_FriendList.Contains(friendInfo))
                    {
                        m_FriendList.Remove(friendInfo);
                    }
                }
                RefreshFriendCard();
                RefreshRareRate();
                return true;
            }
            else
            {
                if (m_FriendList == null)
                {
                    m_FriendList = new List<FriendInfo>();
                }
                // With m_MaxCount 3 and three friends already chosen, the add is refused with the
                // StarShow_ChooseMax tip.
                if (m_FriendList.Count < m_MaxCount)
                {
                    // The friend is added first so the required card count includes them. If it
                    // exceeds the owned cards, the add is undone and false is returned.
                    m_FriendList.Add(friendInfo);

                    int curCount = StarShowData.GetRequireFriendCardCount(m_Ctrl.CurInfo, m_FriendList);
                    uint maxCount = StarShowData.GetFriendCardCount();
                    if (curCount > maxCount)
                    {
                        m_FriendList.Remove(friendInfo);
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ExcuteFail_NotFriendCard"));
                        return false;
                    }

                    RefreshFriendCard();
                    RefreshRareRate();
                    return true;
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ChooseMax", null, m_MaxCount.ToString()));
                    return false;
                }
            }
        }
    }

    private void OnUpdateFriendData(GameMsgBase Msg)
    {
        RefreshAllFriends();
    }

    private void OnRefreshActivity(GameMsgBase Msg)
    {
        // Hides the panel only after the player dismisses the tip, without reporting any choice to
        // m_Ctrl.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShowRefreshActivity"), delegate()
        {
            gameObject.SetActive(false);
        });
    }

    private void RefreshAllFriends()
    {
        if (m_Ctrl != null)
        {
            List<FriendInfo> allFriends = StarShowData.GetFilteredFriend(m_Ctrl.CurInfo);
            if (m_FriendGrid != null)
            {
                // This controller is passed as the grid's item controller object, which each item
                // casts back in SetOverlappedItemCtrl.
                m_FriendGrid.RefreshGrid(allFriends, this, null);
            }
        }
    }

    public void ShowGuide(StarShowGuideStep step, Transform trans)
    {
        if (m_StarShowGuideMgr != null)
        {
            FunctionGuideDock guide = m_StarShowGuideMgr.GetGuide(step);
            if (guide != null)
            {
                guide.m_TransGuideArrow = trans;
                // The arrow target is always recorded, but the guide is shown only when it is the
                // current step.
                if (StarShowData.CurGuideStep == step)
                {
                    m_StarShowGuideMgr.ShowCurGuide();
                }
            }
        }
    }

    public void FinishGuide(StarShowGuideStep step)
    {
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.FinishiGuide(step);
        }
    }

    public void RevertGuide(StarShowGuideStep step)
    {
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.RevertGuide(step);
        }
    }
}
