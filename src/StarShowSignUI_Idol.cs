/*
 * Drives the idol-list panel of the star-show sign-up window. InitUIView shows the panel and
 * stores the controller passed as extra data. FillData loads the sorted idol list, updates the
 * count label and rebuilds the paged grid, and DataList hands that list to the grid cells as
 * objects. During the guide step DialogThree_8_StarShowCtrl the list is replaced by a single entry
 * built from the main player's sex and the sign-up info's clothes. Cards call back through
 * ShowPlayer and UpdateGuide, and the close and refresh buttons forward to the controller, so
 * InitUIView must run before any of these.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.SystemSetting;

public class StarShowSignUI_Idol : AStarShowBaseUI
{
    [SerializeField]
    UILabel mIdolLabel;
    [SerializeField]
    StarShowSignUI_IdolList m_StarShowIdolList;
    [SerializeField]
    StarShowSignUpGuideMgr mStarShowSignUpGuideMgr;

    [SerializeField]
    RefreshBtnCtrl mRefreshBtnCtrl;

    StarShowSignUICtrl mStarShowSignUICtrl;

    List<StarShowIdolOnlineInfo> m_IdolList;

    public StarShowSignUpGuideMgr StarShowSignUpGuideMgr
    {
        get
        {
            return mStarShowSignUpGuideMgr;
        }
    }

    /// <summary>
    /// Setter only; if no refresh button control is assigned, the value is ignored.
    /// </summary>
    public override bool IsShowRefreShBtn
    {
        set
        {
            if (mRefreshBtnCtrl != null)
            {
                mRefreshBtnCtrl.Enable = value;
            }
        }
    }

    public override List<object> DataList()
    {
        // Cells call this on every page fill, so they always see whatever FillData last stored.
        return PraseData<StarShowIdolOnlineInfo>(m_IdolList);
    }

    public override AStarShowBaseUI InitUIView(object extraData)
    {
        gameObject.SetActive(true);

        mStarShowSignUICtrl = (StarShowSignUICtrl)extraData;

        return this;
    }

    public override void HideUIView()
    {
        gameObject.SetActive(false);

        // Clears the list so cells filled after hiding do not see the previous idols until
        // FillData runs again.
        m_IdolList = null;
    }

    public override void FillData(object data)
    {
        // get idol list
        m_IdolList = StarShowSignInfoData.GetIdolListSorted();
        if (StarShowSignInfoData.CurrentStarShowSignUpGuideSmallStep == EStarShowSignUpGuideStep.DialogThree_8_StarShowCtrl)
        {
            m_IdolList = new List<StarShowIdolOnlineInfo>();
            StarShowSignInfo signInfo = StarShowSignInfoData.GetSignInfo();
            m_IdolList.Add(StarShowIdolOnlineInfo.Create(PrideLor.Client.Logic.CommonLogicData.MainPlayer.RoleAttr.IsBoy, signInfo.m_ClothList));
        }

        // Stays 0 when the sorted list is null, so the label still shows a count.
        int curCount = 0;
        if (m_IdolList != null)
        {
            curCount = m_IdolList.Count;
        }
        
        UpdateIdolLabel(curCount);

        // The unit count of 2 reaches the grid only on the first call; later calls re-init the
        // existing grid.
        m_StarShowIdolList.ReinitList(2);
    }

    public override void RefreshData()
    {
        m_StarShowIdolList.RefreshData();
    }

    public void UpdateGuide()
    {
        mStarShowSignUICtrl.UpdateGuideData();
       
        // After a guided delete the label shows 0, whatever m_IdolList still holds.
        UpdateIdolLabel(0);
    }

    void UpdateIdolLabel(int count)
    {
        // idol list
        mIdolLabel.text = SystemTips.GetTipsContent("StarShowIdolLimit_Txt", string.Empty, count.ToString(), StarShowSignInfoData.GetIdolCount.ToString());
    }

    public void RefreshList()
    {
        // The data argument is unused by FillData, so passing null just reloads from
        // StarShowSignInfoData.
        FillData(null);
    }

    public void ShowPlayer(StarShowIdolOnlineInfo idolOnlineInfo)
    {
        BriefAttr rolebrief = new BriefAttr();
        {
            rolebrief.m_bIsBoy = idolOnlineInfo.IsBoy;
            rolebrief.m_nRoleID = idolOnlineInfo.m_nRoleId;
            rolebrief.m_strRoleName = idolOnlineInfo.m_strRoleName;
        }
        mStarShowSignUICtrl.ShowPlayer(idolOnlineInfo.m_ClothList, rolebrief, idolOnlineInfo.IsOnline);
    }

    void OnClickCloseBtn()
    {
        m_IdolList = null;

        mStarShowSignUICtrl.CloseCurrentWindow();
    }

    void OnClickRefreshBtn()
    {
        mStarShowSignUICtrl.ReqRefreshIdolInfo();
    }
}
