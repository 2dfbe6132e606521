/*
 * Main window for the LWStar feature. It reads the LWStarParam passed in with the window data,
 * shows only the tab buttons listed in its AllTabTypes, and opens FirstShowType. After that, each
 * tab button's OnSelectItem call swaps the content panel. A tab switch runs three steps in order:
 * button states and background mask, then the content panel (the old one is hidden before the new
 * one is initialised), then guide steps. Server messages registered in Start keep the tab tips
 * current, and a coroutine loads the rule text while the window is shown. Hiding stops that
 * coroutine, hides the current panel and clears shared LWStar model and help data.
 */
using UnityEngine;
using System;
using System.Collections;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Common;
using PrideLor.Client.Data;

public class UILWStar_Ctrl : UIWnd, ITabCtrlBase
{
    [SerializeField]
    UILWStar_TabItem[] mTabItemArr;

    /// <summary>
    /// Separate reference to the title-cloth tab item; only the medal messages update its tip
    /// through this field.
    /// </summary>
    [SerializeField]
    UILWStar_TabItem mClothTabItemArr;

    /// <summary>
    /// Content panel per tab, indexed by tab ID (the byte value of ELWStarMainTabType); any entry
    /// may be null and every access checks for that.
    /// </summary>
    [SerializeField]
    IDTabUIDic mTabUIDic;

    /// <summary>
    /// Deactivated again on every InitWnd, so refreshes also reset them.
    /// </summary>
    [SerializeField]
    GameObject[] mInitHideArr;

    [SerializeField]
    GameObject mBackEffect;

    [SerializeField]
    UISprite mSprMainMask;

    [SerializeField]
    FullScreen_FullShowPlayer mFullShow;

    [SerializeField]
    Color mBlackMaskColor = Color.black;

    [SerializeField]
    Color mWhiteMaskColor = Color.white;

    [SerializeField]
    LWStarGuideMgr m_GuideMgr;

    /// <summary>
    /// ID of the tab whose content panel is open; 0 after hiding, so the next UpdateUIByID with a
    /// non-zero ID always opens a panel.
    /// </summary>
    int mCurrentShowTab;

    PrideLor.Client.Common.LWStarParam mLWStarParam;

    Coroutine mHelpCoroutine;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_lwstar;
        }
    }

    public LWStarGuideMgr GuideMgr
    {
        get { return m_GuideMgr; }
    }



    /// <summary>
    /// The parameter is stored before InitWnd runs, because InitWnd sets up no tabs while
    /// mLWStarParam is null; a show without ExData keeps the previous parameter.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);

        if (wndData != null && wndData.ExData != null)
        {
            mLWStarParam = (PrideLor.Client.Common.LWStarParam)wndData.ExData;
        }

        if (mFullShow != null)
        {
            mFullShow.Init();
        }

        // Kept so OnHideWnd can stop the rule load if the window closes first.
        mHelpCoroutine = StartCoroutine(LoadRule());

        InitWnd();
    }

    /// <summary>
    /// InitWnd again resets the tips and the first tab's button state, but UpdateUIByID returns
    /// early if FirstShowType is already the open tab, so that panel is not re-initialised.
    /// </summary>
    public override void OnRefreshWnd()
    {
        base.OnRefreshWnd();
        InitWnd();
    }

    public override void OnHideWnd()
    {
        // The open panel is hidden first, while mCurrentShowTab still names it.
        if (mTabUIDic != null && mTabUIDic[mCurrentShowTab] != null)
        {
            mTabUIDic[mCurrentShowTab].HideUI();
        }

        // Resetting to 0 lets the next show open FirstShowType from scratch.
        mCurrentShowTab = 0;
        LWStarData.ClearModelData();

        if (mHelpCoroutine != null)
        {
            StopCoroutine(mHelpCoroutine);
        }

        // Clears the help document set by the rule load, so a later show loads it again.
        PrideLor.Client.Data.StaticData.LWStarDataMgr.HelpDoc = null;
        base.OnHideWnd();
    }


    /// <summary>
    /// Handlers are registered once per component life, not per show. The three medal-related
    /// messages share OnGetMedalRes.
    /// </summary>
    protected virtual void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BeUsePrivilegeResult, OnBeUsePrivilege);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes, OnSyncCharmInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_GetExchangeClothRes, OnGetMedalRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_GetMedalRes, OnGetMedalRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_NoticeCanGetMedal, OnGetMedalRes);
    }

    /// <summary>
    /// Called by a tab item with its ID; the guide step runs last so it follows the panel switch.
    /// </summary>
    public void OnSelectItem(int tabID)
    {
        UpdateTabUI(tabID);

        UpdateUIByID(tabID);

        UpdateGuide(tabID);
    }

    public PrideLor.Client.Common.LWStarParam LWStarParam
    {
        get
        {
            return mLWStarParam;
        }
    }


    /// <summary>
    /// Inside the scene, closing goes through LWStarData.QuitLWStar; otherwise only this window is
    /// closed. With no parameter nothing happens.
    /// </summary>
    void OnClickCloseBtn()
    {
        if (LWStarParam != null)
        {
            if (LWStarParam.IsInScene)
            {
                LWStarData.QuitLWStar(LWStarParam);
            }
            else
            {
                UIMgr.CloseUI(this);
            }
        }
    }


    #region "Self Function"


    /// <summary>
    /// Runs on every show and refresh. It serialises guide data, hides the init-hide objects, shows
    /// the listed tab buttons and hides the rest, sets their tips, then selects FirstShowType. The
    /// tab and panel steps run only when both the tab array and the parameter are set.
    /// </summary>
    void InitWnd()
    {
        LWStarData.SerializaGuideData();

        if (m_GuideMgr == null)
        {
            // Falls back to a component on this object when no guide manager is assigned in the
            // inspector.
            m_GuideMgr = GetComponent<LWStarGuideMgr>();
        }

        if (mInitHideArr != null)
        {
            for (int i = 0; i < mInitHideArr.Length; i++)
            {
                UIUtils.SetActive(mInitHideArr[i], false);
            }
        }

        if (mTabItemArr != null && mLWStarParam != null)
        {
            // Tab items store their ID as a number, so each is cast to ELWStarMainTabType for the
            // membership test against this copy of AllTabTypes.
            System.Collections.Generic.List<ELWStarMainTabType> tabTypes = new System.Collections.Generic.List<ELWStarMainTabType>(mLWStarParam.AllTabTypes);

            for (int i = 0; i < mTabItemArr.Length; i++)
            {
                if (mTabItemArr[i] != null)
                {
                    if (tabTypes.Contains((ELWStarMainTabType)mTabItemArr[i].ID))
                    {
                        mTabItemArr[i].InitUI(this);
                    }
                    else
                    {
                        mTabItemArr[i].HideUI();
                    }
                }
            }

            RefreshTips();

            // The same first two steps as OnSelectItem, without the guide step.
            UpdateTabUI((byte)mLWStarParam.FirstShowType);

            UpdateUIByID((byte)mLWStarParam.FirstShowType);
        }

        // Assumes m_GuideMgr is set, either in the inspector or found on this object above.
        if (LWStarData.IsInScene)
        {
            m_GuideMgr.ShowCurrentGuide();
        }

    }

    /// <summary>
    /// Opening a tab finishes the guide step that pointed at it. For example, opening TitleCloth
    /// finishes Promotion_Guide_PointTitleCloth. Other tabs finish nothing.
    /// </summary>
    void UpdateGuide(int tabID)
    {
        if (tabID == (byte)ELWStarMainTabType.PromotionExamination)
        {
            GuideMgr.FinishGuide(ELWStarGuideStep.Privilege_Guide_PointPromote);
        }
        else if (tabID == (byte)ELWStarMainTabType.TitleCloth)
        {
            GuideMgr.FinishGuide(ELWStarGuideStep.Promotion_Guide_PointTitleCloth);
        }
        else if (tabID == (byte)ELWStarMainTabType.FrameOfHall)
        {
            GuideMgr.FinishGuide(ELWStarGuideStep.TitleCloth_Guide_PointFrameBtn);
        }
    }

    /// <summary>
    /// Every tab item gets the selected ID, so each can show itself as selected or not.
    /// </summary>
    void UpdateTabUI(int tabID)
    {
        if (mTabItemArr != null)
        {
            for (int i = 0; i < mTabItemArr.Length; i++)
            {
                if (mTabItemArr[i] != null)
                {
                    mTabItemArr[i].RefreshUI(tabID);
                }
            }
        }

        // The background effect is off only on the hall-of-fame tab.
        UIUtils.SetActive(mBackEffect, tabID != (byte)ELWStarMainTabType.FrameOfHall);

        if (mSprMainMask != null)
        {
            // On the hall-of-fame tab the mask turns black and shows only while there is no fame
            // role list, or the list is empty. On every other tab it is white and always shown.
            if (tabID == (byte)ELWStarMainTabType.FrameOfHall)
            {
                mSprMainMask.color = mBlackMaskColor;
                UIUtils.SetActive(mSprMainMask, LWStarData.FameRoleInfoList == null || LWStarData.FameRoleInfoList.Count == 0);
            }
            else
            {
                mSprMainMask.color = mWhiteMaskColor;
                UIUtils.SetActive(mSprMainMask, true);
            }
        }
    }

    void UpdateUIByID(int tabID)
    {
        // Re-selecting the open tab leaves its panel as it is, with no hide or re-init.
        if (tabID == mCurrentShowTab)
        {
            return;
        }

        if (mTabUIDic == null)
        {
            return;
        }

        // The old panel is hidden before mCurrentShowTab moves, because the index is the only
        // record of which panel is open.
        if (mTabUIDic[mCurrentShowTab] != null)
        {
            mTabUIDic[mCurrentShowTab].HideUI();
        }

        mCurrentShowTab = tabID;

        if (mTabUIDic[tabID] != null)
        {
            mTabUIDic[tabID].InitUI(this);
        }
    }

    /// <summary>
    /// Tips shown: PromotionExamination when a promotion is possible, EventBook when there is a new
    /// event, TitleCloth while the medal is not yet gained. Every other tab shows no tip.
    /// </summary>
    void RefreshTips()
    {
        if (mTabItemArr != null)
        {
            for (int i = 0; i < mTabItemArr.Length; i++)
            {
                if (mTabItemArr[i] != null)
                {
                    if (mTabItemArr[i].ID == (byte)ELWStarMainTabType.PromotionExamination)
                    {
                        mTabItemArr[i].SetTips(LWStarData.IsCanPromote());
                    }
                    else if (mTabItemArr[i].ID == (byte)ELWStarMainTabType.EventBook)
                    {
                        mTabItemArr[i].SetTips(LWStarData.IsHaveNewEvent);
                    }
                    else if (mTabItemArr[i].ID == (byte)ELWStarMainTabType.TitleCloth)
                    {
                        mTabItemArr[i].SetTips(!LWStarData.IsGainMedal);
                    }
                    else
                    {
                        mTabItemArr[i].SetTips(false);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Sets the tip of every tab item whose ID matches tabType; used by the message handlers below.
    /// </summary>
    public void RefreshTabTips(ELWStarMainTabType tabType, bool isShow)
    {
        if (mTabItemArr != null)
        {
            for (int i = 0; i < mTabItemArr.Length; i++)
            {
                if (mTabItemArr[i] != null && mTabItemArr[i].ID == (byte)tabType)
                {
                    mTabItemArr[i].SetTips(isShow);
                }
            }
        }
    }
    #endregion


    #region "Back End Msg"
    void OnBeUsePrivilege(GameMsgBase msg)
    {
        RefreshTabTips(ELWStarMainTabType.EventBook, LWStarData.IsHaveNewEvent);
    }

    void OnSyncCharmInfoRes(GameMsgBase msg)
    {
        RefreshTabTips(ELWStarMainTabType.PromotionExamination, LWStarData.IsCanPromote());
    }

    /// <summary>
    /// Uses mClothTabItemArr instead of searching mTabItemArr by ID; the rule matches RefreshTips:
    /// show the tip while the medal is not gained.
    /// </summary>
    void OnGetMedalRes(GameMsgBase msg)
    {
        if (mClothTabItemArr != null)
        {
            mClothTabItemArr.SetTips(!LWStarData.IsGainMedal);
        }
    }
    #endregion


    /// <summary>
    /// Drives the loader's enumerator by hand and yields one frame per step, so the load is spread
    /// over frames.
    /// </summary>
    IEnumerator LoadRule()
    {
        var itor = new LWStarRulesLoader().Load(CommonValue.StaDataDir, CommonValue.StaDataWWWDir,
                                               CommonValue.InStaDataDir, CommonValue.InStaDataWWWDir,
                                               CommonValue.NetStaDataDir, "lwstarrule.txt");

        while (itor.MoveNext())
        {
            yield return null;
        }

        // Cleared so OnHideWnd does not stop a coroutine that has already finished.
        mHelpCoroutine = null;

        // Re-initialise the hall of fame tab, when shown, so its help picks up the loaded rules.
        if (mCurrentShowTab == (byte)ELWStarMainTabType.FrameOfHall && mTabUIDic != null && mTabUIDic[mCurrentShowTab] != null)
        {
            mTabUIDic[mCurrentShowTab].InitUI(this);
        }
    }

}
