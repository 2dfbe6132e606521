/*
 * Declares a common base for the panels of the star show sign-up window, a small wrapper for a
 * refresh button, and the fans panel. InitUIView activates the fans panel and stores the window
 * controller. FillData reads the fan summary and fan list from StarShowSignInfoData, writes the
 * count labels and reinitializes the list. List cells read the fans back through DataList.
 * ShowPlayer and the button handlers pass requests to the stored controller, so InitUIView must
 * run before them. HideUIView drops the fan list and deactivates the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network;

/// <summary>
/// Base defaults: ViewType is None, the refresh button setter is ignored, the search button is
/// shown, and DataList returns null.
/// </summary>
public abstract class AStarShowBaseUI : MonoBehaviour
{
    public abstract AStarShowBaseUI InitUIView(object data);
    public abstract void HideUIView();

    public virtual EStarShowSignUpViewType ViewType
    {
        get { return EStarShowSignUpViewType.None; }
    }

    public virtual bool IsShowRefreShBtn { set { } }

    public virtual bool IsShowSearchBtn { get { return true; } }

    /// <summary>
    /// Copies into a new List of object; null input gives an empty list, never null.
    /// </summary>
    protected List<object> PraseData<T>(List<T> nDataList)
    {
        List<object> nObjectList = new List<object>();
        if (nDataList != null)
        {
            for (int i = 0; i < nDataList.Count; i++)
            {
                nObjectList.Add(nDataList[i]);
            }
        }
        return nObjectList;
    }

    public virtual List<object> DataList() { return null; }

    public virtual void FillData(object data) { }

    public virtual void RefreshData() { }
}

[Serializable]
public class RefreshBtnCtrl
{
    public BoxCollider mBoxCollider;
    public UISprite mRefreshSprite;

    /// <summary>
    /// Turning the button off disables its collider so it stops taking clicks, and tints its sprite
    /// gray; turning it on restores white.
    /// </summary>
    public bool Enable
    {
        set
        {
            if (mBoxCollider != null)
            {
                mBoxCollider.enabled = value;
            }

            if (mRefreshSprite != null)
            {
                mRefreshSprite.color = value == true ? Color.white : Color.gray;
            }
        }
    }
}

public class StarShowSignUI_Funs : AStarShowBaseUI
{
    [SerializeField]
    private StarShowSignUI_IdolList mStarShowFunUIList;

    [SerializeField]
    private UILabel mFunLimitLabel;

    [SerializeField]
    private UILabel mGlodMasterLabel;

    [SerializeField]
    private RefreshBtnCtrl mRefreshBtnCtrl;

    private StarShowSignUICtrl mStarShowSignUICtrl;

    private List<StarShowFunOnlineInfo> mFunsInfoList;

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

    /// <summary>
    /// Builds a new list on each call, so cells that call it repeatedly each get a separate copy.
    /// </summary>
    public override List<object> DataList()
    {
        return PraseData<StarShowFunOnlineInfo>(mFunsInfoList);
    }

    public override AStarShowBaseUI InitUIView(object extraData)
    {
        gameObject.SetActive(true);
        // The cast throws InvalidCastException if extraData is not a StarShowSignUICtrl.
        mStarShowSignUICtrl = (StarShowSignUICtrl)extraData;
        // Both branches return this; a missing list component is only logged.
        if (mStarShowFunUIList == null)
        {
            Debug.LogError("mStarShowFunUIList is null");
            return this;
        }
        return this;
    }

    public override void FillData(object data)
    {
        StarShowFunInfo nFunInfo = PrideLor.Client.Logic.StarShow.StarShowSignInfoData.GetFunInfo();
        if (nFunInfo != null)
        {
            // When there is no fan summary, the fan list and labels keep their previous values,
            // but the list below is still reinitialized.
            mFunsInfoList = PrideLor.Client.Logic.StarShow.StarShowSignInfoData.GetFunList();
            if (mFunLimitLabel != null)
            {
                // Fills the tip text with the ordinary fan count and the maximum fan count.
                mFunLimitLabel.text = SystemTips.GetTipsContent("StarShowFunLimit_Txt", String.Empty, nFunInfo.GetOrdinaryFanCount().ToString(), nFunInfo.m_nFansMaxCount.ToString());
            }

            if (mGlodMasterLabel != null)
            {
                mGlodMasterLabel.text = SystemTips.GetTipsContent("StarShowFunGoldMaster_Txt", String.Empty, nFunInfo.GetGoldMasterCount().ToString());
            }
            else
            {
                Debug.LogError("mGlodMasterLabel is null");
            }
        }

        mStarShowFunUIList.ReinitList(2);
    }

    /// <summary>
    /// 播放指定粉丝的穿戴
    /// </summary>
    public void ShowPlayer(StarShowFunOnlineInfo funOnlineInfo)
    {
        // Copies sex, role id and name into a new BriefAttr, then passes it to the controller with
        // the fan's clothing and online state.
        PrideLor.Client.Common.BriefAttr nBriefAttr = new PrideLor.Client.Common.BriefAttr();
        nBriefAttr.m_bIsBoy = funOnlineInfo.IsBoy;
        nBriefAttr.m_nRoleID = funOnlineInfo.m_nRoleId;
        nBriefAttr.m_strRoleName = funOnlineInfo.m_strRoleName;
        mStarShowSignUICtrl.ShowPlayer(funOnlineInfo.m_ClothList, nBriefAttr, funOnlineInfo.IsOnline);
    }

    #region 事件处理

    /// <summary>
    /// 关闭按钮事件
    /// </summary>
    void OnClickCloseBtn()
    {
        mStarShowSignUICtrl.CloseCurrentWindow();
    }

    void OnClickRefreshBtn()
    {
        mStarShowSignUICtrl.ReqRefreshFanInfo();
    }

    #endregion

    public override void HideUIView()
    {
        // After this, DataList returns an empty list until the next FillData.
        mFunsInfoList = null;
        gameObject.SetActive(false);
    }
}
