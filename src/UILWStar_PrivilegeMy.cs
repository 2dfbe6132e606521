/*
 * Shows the my-events list of the event book. A list unit registers itself through RequsetSearch,
 * which stores the unit and requests a page. RefreshSearch asks again with the same page and item
 * count, and FillData passes each reply to that unit. An event stored by SetBeUsedPrivilegeInfo
 * decides which view SendViewPartyOrParty requests after a join succeeds.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Network.LWStar;

public class UILWStar_PrivilegeMy : MonoBehaviour
{
    [SerializeField]
    private UILWStar_PrivilegeCtrl mPrivilegeCtrl;
    [SerializeField]
    private UIOverlappedGrid mOverlapGrid;

    [SerializeField]
    private GameObject mLoading;
    [SerializeField]
    private BoxCollider mLoadingCollider;

    private bool mHasInit;
    private bool mIsLoading;

    private UILWStar_MyEventUnit mEventUint;

    private BeUsedPrivilegeInfo mBeUsedPrivilegeInfo;

    /// <summary>
    /// Setting the value turns the loading object and its blocking collider on or off together.
    /// </summary>
    public bool IsLoading
    {
        set
        {
            mIsLoading = value;
            UIUtils.SetActive(mLoading, value);
            UIUtils.ColliderEnable(mLoadingCollider, value);
        }
    }

    /// <summary>
    /// The grid is set up with 2 pages on first use and rebuilt after that.
    /// </summary>
    public void InitUI()
    {
        gameObject.SetActive(true);

        ReInit(2);
    }

    public void FillData(int curPage, int totalCount, List<BeUsedPrivilegeInfo> eventInfoList)
    {
        if (mEventUint != null)
        {
            mEventUint.InitShow(curPage, totalCount, eventInfoList);
        }
    }

    public void HideUI()
    {
        mBeUsedPrivilegeInfo = null;
        gameObject.SetActive(false);
    }

    public void SetCurCheckPrivilegeId(byte privilegeId)
    {
        if(mPrivilegeCtrl != null)
        {
            mPrivilegeCtrl.SetCurCheckPrivilegeId(privilegeId);
        }
    }

    public void SetBeUsedPrivilegeInfo(BeUsedPrivilegeInfo info)
    {
        mBeUsedPrivilegeInfo = info;
    }

    /// <summary>
    /// It does nothing without a stored event and person detail. 0x0B (11) asks for the party view
    /// and 0x0C (12) for the lottery view of the event owner's RoleID; other IDs send nothing.
    /// </summary>
    public void SendViewPartyOrParty()
    {
        if(mBeUsedPrivilegeInfo == null 
            || mBeUsedPrivilegeInfo.PersonDetail == null)
            return;

        if(mBeUsedPrivilegeInfo.PrivilegeID == 0x0B)
        {
            LWStarMsgSender.SendViewPartyReq(mBeUsedPrivilegeInfo.PersonDetail.RoleID);
        }
        else if(mBeUsedPrivilegeInfo.PrivilegeID == 0x0C)
        {
            LWStarMsgSender.SendLotteryViewReq(mBeUsedPrivilegeInfo.PersonDetail.RoleID);
        }
    }

    public void RequsetSearch(UILWStar_MyEventUnit unit)
    {
        mEventUint = unit;

        LWStarMsgSender.SendViewMyEvent(mEventUint.ViewPage, mEventUint.ItemCount);
    }

    /// <summary>
    /// RequsetSearch must have stored a unit first, because its ViewPage and ItemCount are read
    /// here.
    /// </summary>
    public void RefreshSearch()
    {
        LWStarMsgSender.SendViewMyEvent(mEventUint.ViewPage,mEventUint.ItemCount);
    }

    /// <summary>
    /// After this, FillData ignores replies until a unit registers again.
    /// </summary>
    public void DestroySearch()
    {
        mEventUint = null;
    }

    private void ReInit(int pageCount)
    {
        if (!mHasInit)
        {
            mOverlapGrid.InitGrid(pageCount);
        }
        else
        {
            mOverlapGrid.ReInitGrid();
        }
    }
}
