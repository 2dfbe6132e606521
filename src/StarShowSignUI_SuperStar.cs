/*
 * Shows one suggestion page of the idol sign-up UI. InitUIView receives the owning
 * StarShowSignUICtrl and a suggestion-type index, which together choose the title and the data
 * source. FillData loads the sorted idol list for that type, or during the PlayIdol guide step a
 * single entry built from the player's own sign-up clothes, then updates the idol count label and
 * the no-data tip and rebuilds the paged list. The page cells read the data through DataList, and
 * selected items call ShowPlayer to preview an idol in the controller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Data.Tips;

public class StarShowSignUI_SuperStar : AStarShowBaseUI
{
    [SerializeField]
    private UILabel mTitleLabel = null;
    [SerializeField]
    private UILabel mIdolUpperLabel = null;
    [SerializeField]
    private StarShowSignUI_IdolList m_List = null;
    [SerializeField]
    private StarShowSignUpGuideMgr mStarShowSignUpGuideMgr = null;
    [SerializeField]
    private UILabel mNoDataLabel = null;

    private EStarShowSuggestType mSuggestType = EStarShowSuggestType.EStarShowSuggestType_Invalid;
    private string[] mTitleName = null;
    private StarShowSignUICtrl mStarShowSignUICtrl = null;
    /// <summary>
    /// The source for DataList; it is null until FillData runs and again after HideUIView.
    /// </summary>
    private List<StarShowIdolOnlineInfo> m_StarInfoList = null;
    private bool mHasInit = false;

    public StarShowSignUpGuideMgr StarShowSignUpGuideMgr
    {
        get
        {
            return mStarShowSignUpGuideMgr;
        }
    }

    /// <summary>
    /// Returns the list converted through PraseData; each page fill in StarShowSignUI_SuperStarUnit
    /// calls this twice, once for the count and once for the items.
    /// </summary>
    public override List<System.Object> DataList()
    {
        return PraseData<StarShowIdolOnlineInfo>(m_StarInfoList);
    }

    /// <summary>
    /// Copies gender, role id and name into a BriefAttr and passes it to the controller with the
    /// clothing list and the online flag.
    /// </summary>
    public void ShowPlayer(StarShowIdolOnlineInfo idolOnlineInfo)
    {
        BriefAttr briefAttr = new BriefAttr();
        briefAttr.m_bIsBoy = idolOnlineInfo.IsBoy;
        briefAttr.m_nRoleID = idolOnlineInfo.m_nRoleId;
        briefAttr.m_strRoleName = idolOnlineInfo.m_strRoleName;
        mStarShowSignUICtrl.ShowPlayer(idolOnlineInfo.m_ClothList, briefAttr, idolOnlineInfo.IsOnline);
    }

    public override AStarShowBaseUI InitUIView(object extraData)
    {
        gameObject.SetActive(true);

        LoadTxtData();
        // extraData must be a List<object> holding the controller at [0] and, at [1], a value
        // whose text parses as an integer; when parsing fails, TryParse leaves index at 0.
        List<object> objArrayParam = (List<object>)extraData;

        mStarShowSignUICtrl = (StarShowSignUICtrl)objArrayParam[0];

        int index = 0;
        Int32.TryParse(objArrayParam[1].ToString(), out index);
        // The byte cast wraps values above 255, so 257 becomes type 1, while the title check below
        // still uses 257 and leaves the title unchanged; an index past the end of mTitleName also
        // keeps the old title.
        this.mSuggestType = (EStarShowSuggestType)(byte)index;
        if (mTitleName != null && mTitleName.Length > index)
        {
            mTitleLabel.text = mTitleName[index];
        }

        return this;
    }

    public override void HideUIView()
    {
        m_StarInfoList = null;
        gameObject.SetActive(false);
    }

    public override void FillData(System.Object data)
    {
        // Reloaded on every call, so the refresh button fetches fresh data from
        // StarShowSignInfoData.
        m_StarInfoList = StarShowSignInfoData.GetSuggestSoftedListByType(mSuggestType);

        // During the PlayIdol guide step, the list is replaced by one entry built from the main
        // player's gender and signed-up clothes.
        if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol))
        {
            m_StarInfoList = new List<StarShowIdolOnlineInfo>();
            StarShowSignInfo signInfo = StarShowSignInfoData.GetSignInfo();
            m_StarInfoList.Add(StarShowIdolOnlineInfo.Create(CommonLogicData.MainPlayer.RoleAttr.IsBoy, signInfo.m_ClothList));
        }

        // Fills the StarShowIdolLimit_Txt tip with the owned idol count and GetIdolCount.
        mIdolUpperLabel.text = SystemTips.GetTipsContent("StarShowIdolLimit_Txt"
                                                         , String.Empty
                                                         , StarShowSignInfoData.GetOwnIdolCount().ToString()
                                                         , StarShowSignInfoData.GetIdolCount.ToString());
        ShowNoDataTips();
        m_List.ReinitList(2);
    }

    /// <summary>
    /// Updates only the count label and asks the list to redraw; unlike FillData, it does not
    /// reload m_StarInfoList.
    /// </summary>
    public override void RefreshData()
    {
        mIdolUpperLabel.text = SystemTips.GetTipsContent("StarShowIdolLimit_Txt"
                                                         , String.Empty
                                                         , StarShowSignInfoData.GetOwnIdolCount().ToString()
                                                         , StarShowSignInfoData.GetIdolCount.ToString());
        m_List.RefreshData();
    }

    /// <summary>
    /// The label is shown only for an empty list; types with no case here, such as Invalid, get
    /// empty text, and a null list leaves the label untouched.
    /// </summary>
    private void ShowNoDataTips()
    {
        if (mNoDataLabel != null && m_StarInfoList != null)
        {
            mNoDataLabel.gameObject.SetActive(m_StarInfoList.Count == 0);
            if (m_StarInfoList.Count == 0)
            {
                string tips = String.Empty;
                switch (mSuggestType)
                {
                    case EStarShowSuggestType.EStarShowSuggestType_Friend:
                        tips = SystemTips.GetTipsContent("StarShowSuggest_FriendNoData_Txt");
                        break;
                    case EStarShowSuggestType.EStarShowSuggestType_NewStar:
                        tips = SystemTips.GetTipsContent("StarShowSuggest_NewStarNoData_Txt");
                        break;
                    case EStarShowSuggestType.EStarShowSuggestType_SuperStar:
                        tips = SystemTips.GetTipsContent("StarShowSuggest_SuperStarNoData_Txt");
                        break;
                    default:
                        break;
                }

                mNoDataLabel.text = tips;
            }
        }
    }

    /// <summary>
    /// The first block refills mTitleName on each call while mHasInit is false; the second runs
    /// only when that first block left mTitleName null, and that is the only place mHasInit is set.
    /// </summary>
    void LoadTxtData()
    {
        if (!mHasInit)
        {
            mTitleName = SystemTips.GetTipsContent("StarShowSuggestTitle_Txt").Split(';');
        }

        if (mTitleName == null)
        {
            mTitleName = SystemTips.GetTipsContent("StarShowSuggestTitle_Txt").Split(';');
            mHasInit = true;
        }
    }

    void OnClickRefreshBtn()
    {
        FillData(null);
    }

    void OnClickCloseBtn()
    {
        mStarShowSignUICtrl.CloseCurrentWindow();
    }
}
