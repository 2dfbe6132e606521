/*
 * Shows the result screen after a promotion PVE match. Opening starts InitWnd, which fills the PK
 * round panel from the left and right results held in LWStarPromoteData and waits two seconds. If
 * the promotion succeeded, it then creates the title show once and displays the title change.
 * Hiding stops that coroutine and releases the title show.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using UnityEngine;


public class UILWStar_PVEMatchScore : UIWnd
{
    [SerializeField]
    private UILWStar_PromotePKRound mPromotePKRound = null;

    [SerializeField]
    private CreatePrefab mPromoteTitleShowUI = null;

    UILWStar_PromoteTitleShow mPromoteTitleShow = null;

    [SerializeField]
    private float mfConstHeight = 22.0f;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_lwstarscore;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);

        // Started by name so OnHideWnd can stop it.
        StartCoroutine("InitWnd");
    }

    public override void OnHideWnd()
    {
        StopCoroutine("InitWnd");
        if (mPromoteTitleShow != null)
        {
            mPromoteTitleShow.Release();
        }
        base.OnHideWnd();
    }

    IEnumerator InitWnd()
    {
        if (mPromotePKRound != null)
        {
            IEnumerator itor = mPromotePKRound.InitData(LWStarPromoteData.sLeftResult, LWStarPromoteData.sRightResult, "PVE");
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        yield return new WaitForSeconds(2.0f);

        //晋级成功显示晋级称号
        if (LWStarPromoteData.IsPromoteSuccess)
        {
            if (mPromoteTitleShow == null)
            {
                // Created on the first success and reused afterwards; on hide the cached instance
                // is released, not destroyed.
                mPromoteTitleShow = mPromoteTitleShowUI.CreateItemPrefab<UILWStar_PromoteTitleShow>();
            }

            if (mPromoteTitleShow != null)
            {
                int line = 0;
                if (LWStarPromoteData.sLeftResult != null && LWStarPromoteData.sLeftResult.m_listScore != null)
                {
                    line = LWStarPromoteData.sLeftResult.m_listScore.Count;
                }
                // Shifts the title up by the rows the left result leaves unused out of three. With
                // one score line and a height of 22, the offset is (3 - 1) * 22 = 44.
                mPromoteTitleShowUI.UpdatePrefabOffset(new Vector3(0, (3 - line) * mfConstHeight, 0));

                mPromoteTitleShow.InitData();
            }
        }
    }

    /// <summary>
    /// Closing requests the hall-of-fame info, clears this round's promotion data, restarts
    /// paused downloads and hides the window.
    /// </summary>
    void OnClickCloseBtn()
    {
        LWStarMsgSender.SendGetFameOfHallInfoReq();
        LWStarPromoteData.ReleaseData();
        WWWDownLoader.ReStartAll();
        UIMgr.HideUI(UIFlag.ui_lwstarscore);
    }
}
