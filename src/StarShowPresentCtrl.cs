/*
 * Lets the player pick gifts from StarShowData.GetAllGift() and send them in one request. The
 * chosen item IDs are kept in m_CheckedList, which stays null until something is checked. The grid
 * is refreshed with the controller passed in, and each row reads IsChecked and reports changes
 * through OnCheckItem. The check-all box fills or clears the list, and hiding discards it and
 * finishes the gift-close guide step.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using UnityEngine;
using System.Collections.Generic;

public class StarShowPresentCtrl : MonoBehaviour
{
    //礼物列表
    [SerializeField]
    private OverlappedGrid m_PresentGrid;

    //全送
    [SerializeField]
    private UICheckboxExtern m_ChkAll;

    [SerializeField]
    private StarShowGuideMgr m_StarShowGuideMgr;

    //已经选中的列表
    private List<uint> m_CheckedList;
    //----------------方法定义------------------
    public void Show()
    {
        gameObject.SetActive(true);
        RefreshItems();
    }

    /// <summary>
    /// 刷新物品列表
    /// </summary>
    private void RefreshItems()
    {
        if (m_PresentGrid != null)
        {
            List<ItemBriefInfo> tempList = StarShowData.GetAllGift();
            if (tempList == null)
            {
                // An empty list replaces null so RefreshGrid always gets a list.
                tempList = new List<ItemBriefInfo>();
            }
            m_PresentGrid.RefreshGrid(tempList, this, null);
        }
    }

    private void Hide()
    {
        // Dropping the list means the next Show starts with nothing checked; the check-all box is
        // cleared through CheckedWithoutSendMsg.
        m_CheckedList = null;
        m_ChkAll.CheckedWithoutSendMsg = false;
        gameObject.SetActive(false);
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.GiftClose);
        }
    }
    //----------------按键事件-------------------------
    private void OnClickBack()
    {
        Hide();
    }

    private void OnClickAll()
    {
        // Sending needs at least one checked ID; otherwise the empty-selection tip is shown and
        // the panel stays open.
        if (m_CheckedList != null && m_CheckedList.Count > 0)
        {
            StarShowMsgSender.SendGiftMsg(m_CheckedList);
            Hide();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_PresentFail_Empty"));
        }
    }

    private void OnCheckAll(bool isCheck)
    {
        // The list is cleared before either branch, so unchecking leaves it empty and checking
        // rebuilds it from the current gifts, skipping duplicate IDs.
        if (m_CheckedList != null)
        {
            m_CheckedList.Clear();
        }

        if (isCheck)
        {
            if (m_CheckedList == null)
            {
                m_CheckedList = new List<uint>();
            }
            List<ItemBriefInfo> giftList = StarShowData.GetAllGift();
            if (giftList != null)
            {
                ItemBriefInfo info = null;
                for (int i = 0; i < giftList.Count; i++)
                {
                    info = giftList[i];
                    if (info != null && !m_CheckedList.Contains(info.ItemID))
                    {
                        m_CheckedList.Add(info.ItemID);
                    }
                }
            }
        }

        // Rows are redrawn so each one reads its state again through IsChecked.
        RefreshItems();
    }

    public bool IsChecked(uint item)
    {
        return m_CheckedList == null ? false : m_CheckedList.Contains(item);
    }

    public void OnCheckItem(uint item, bool isChecked)
    {
        if (isChecked)
        {
            if (m_CheckedList == null)
            {
                m_CheckedList = new List<uint>();
            }
            if (!m_CheckedList.Contains(item))
            {
                m_CheckedList.Add(item);
            }
        }
        else if (m_CheckedList != null && m_CheckedList.Contains(item))
        {
            m_CheckedList.Remove(item);
        }

        // Keeps the check-all box in step after each single change.
        m_ChkAll.CheckedWithoutSendMsg = IsAllCheck();
    }

    private bool IsAllCheck()
    {
        int checkCount = 0;
        int totalCount = 0;

        List<ItemBriefInfo> giftList = StarShowData.GetAllGift();
        if (m_CheckedList != null)
        {
            checkCount = m_CheckedList.Count;
        }
        if (giftList != null)
        {
            totalCount = giftList.Count;
        }

        // Compares counts only, so 3 of 3 gifts checked gives true; with no gifts and nothing
        // checked, 0 equals 0 and it is also true.
        return checkCount == totalCount;
    }
}
