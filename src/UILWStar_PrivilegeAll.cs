/*
 * Lists all LWStar privileges. InitUI shows the panel and only sends the info request. FillData,
 * called separately, fills the grid from LWStarDataMgr with mPrivilegeControl as each item's
 * controller, and RefreshState updates the rows only while the panel is active.
 */
using UnityEngine;
using PrideLor.Client.Logic.LWStar;
using static PrideLor.Client.Data.StaticData;

public class UILWStar_PrivilegeAll : MonoBehaviour
{
    /// <summary>
    /// 列表
    /// </summary>
    [SerializeField]
    private OverlappedGrid mOverlapGrid;
    /// <summary>
    /// 列表Item的操作器
    /// </summary>
    [SerializeField]
    private UILWStar_PrivilegeCtrl mPrivilegeControl;

    public void InitUI()
    {
        gameObject.SetActive(true);
        LWStarMsgSender.SendGetPrivilegeInfoReq();
    }
    public void FillData()
    {
        if (mOverlapGrid != null)
        {
            mOverlapGrid.RefreshGrid(LWStarDataMgr.GetPrivilegeInfoList, mPrivilegeControl);
        }
    }

    public void RefreshState()
    {
        if (gameObject.activeSelf && mOverlapGrid != null)
        {
            mOverlapGrid.RefreshState();
        }
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
    }
}
