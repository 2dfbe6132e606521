/*
 * Runs the title window: a paged tab grid, the list of titles for the chosen tab, and a preview of
 * one title with its sprite or particle effect, description, rarity stars and remaining time.
 * OnShowWnd fills the tab grid and jumps to the page of the equipped title. Page changes reach
 * InitUI, which picks a tab; ShowTitleListByTabID then fills the list and previews the equipped or
 * first title. A change request goes to the server, and its result is broadcast as
 * "TITLE_SELECTED" and re-previewed. Update counts down a timed title and rebuilds when it runs
 * out.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Title;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;

public class UITitleCtrl : UIWnd, IUpdatePageHandler
{
    #region 变量和属性
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_title;
        }
    }
    //----一下是可变的变量----//
    [SerializeField]
    private GameObject m_GPrefab;                                                            //预设
    [SerializeField]
    private UISprite m_SpriteTitle;                                                          //显示单纯图片组建
    [SerializeField]
    private Transform m_TitleParent;                                                        //特效父节点
    [SerializeField]
    private UILabel m_StrContent;                                                           //称号描述文本
    [SerializeField]
    private UILabel m_StrUseTimes;                                                          //称号使用时间
    [SerializeField]
    private TweenScale m_TweenScale;                                                        //预览缩放插件
    [SerializeField]
    private GameObject[] m_StarList;                                                        //星星列表
    [SerializeField]
    private OverlappedGrid m_TabLappedGrid;                                                 //重叠表格
    [SerializeField]
    private UITitle_TitleList m_TitleList;                                                  //称号列表
    /// <summary>
    /// As read in PreviewTitleByID, 0 means not owned, -1 means permanent, and a positive value is
    /// remaining seconds.
    /// </summary>
    private float m_fTimes = 0f;                                                            //称号剩余时间
    /// <summary>
    /// True only for titles with positive remaining time; gates the countdown in Update.
    /// </summary>
    private bool m_IsShowTime = false;                                                      //是否显示时间
    private GameObject m_TitleGameObj = null;                                               //称号特效
    /// <summary>
    /// Effect key currently requested, kept so ReleaseTransformTitle can hand it back with the same
    /// callback.
    /// </summary>
    private string m_StrTitleRes = string.Empty;                                            //称号路径
    private CTitleInfo m_TitleInfo = null;                                                  //称号信息
    private uint m_nCurrentTabID = 0u;                                                      //当前页签
    private int m_nCurrentPage = -1;                                                        //当前页
    #region Public Methods
    public uint CurrentTabID
    {
        get
        {
            return m_nCurrentTabID;
        }
    }
    #endregion
    #endregion
    #region Unity回调函数
    protected override void Awake()
    {
 	    base.Awake();
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeTitleResult, OnChangeTitleResult);//设置称号响应消息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncTitleInfo, OnTitleMiss);           //同步称号信息消息
        // Hidden until a preview from an atlas turns it on.
        m_SpriteTitle.gameObject.SetActive(false);
    } 
    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);
        //表格初始化
        if ( null != m_TabLappedGrid)
        {
            m_TabLappedGrid.RefreshGrid<CTabInfo>(StaticData.TitleDataMgr.TabInfoList(), this, this);
            // Only an equipped title (non-zero) makes the grid jump to its page; otherwise the
            // grid keeps the page it shows.
            if (TitleData.CurrentTitle != 0)
            {
                CTitleInfo curTitleInfo = StaticData.TitleDataMgr.GetTitleInfoByID(TitleData.CurrentTitle);
                if (null != curTitleInfo)
                {
                    m_nCurrentPage = StaticData.TitleDataMgr.GetPageByTabID(curTitleInfo.m_nTabID);
                    m_TabLappedGrid.ShowPage(m_nCurrentPage);
                }
            }
        }
    }
    public override void OnHideWnd()
    {
        base.OnHideWnd();
        // Destroys the effect and resets selection state, so the next show starts with no page,
        // tab or preview.
        ReleaseTransformTitle();
        m_TitleInfo = null;
        m_nCurrentPage = -1;
        m_nCurrentTabID = 0u;
    }
    public void OnUpdatePage(int curPage, int totalPage)
    {
        // Every page change rebuilds tab, list and preview through InitUI.
        m_nCurrentPage = curPage;
        InitUI();
    }
    #endregion

    #region 外部函数
    /// <summary>
    /// 请求称号改变，双击之后调用
    /// </summary>
    /// <param name="titleInfo"></param>
    public void RequestChangeTitle(CTitleInfo titleInfo)
    {
        GameMsg_C2S_ChangeTitle msg = new GameMsg_C2S_ChangeTitle();
        // The request works as a toggle. Asking for the already selected title sends 0, which
        // removes it, and any other title sends its own ID. The reply arrives in
        // OnChangeTitleResult.
        bool isSelected = TitleData.IsSelected(titleInfo.m_nId);      
        if (isSelected)
        {
            msg.m_nTittleID = 0;
        }
        else
        {
            msg.m_nTittleID = titleInfo.m_nId;
        }
        NetworkMgr.SendMsg(msg);
    }
    /// <summary>
    /// 通过标签页显示某个类型的称号列表
    /// </summary>
    /// <param name="tabID">标签ID</param>
    public void ShowTitleListByTabID(uint tabID)
    {
        // Preview choice: the equipped title if it is in this tab's list, otherwise the first
        // entry, otherwise 0. For example, with the list [5,9,12], an equipped 9 previews 9 and an
        // equipped 3 previews 5.
        uint defaultShowTitleID = 0;
        List<CTitleInfo> curLists = TitleData.TitleInfoList(tabID);
        // The list is passed on even when null; the list's AddData skips null, so the list is
        // simply cleared.
        m_TitleList.InitData(curLists);
        if (null != curLists)
        {
            uint curTitle = TitleData.CurrentTitle;
            for (int i = 0; i < curLists.Count; i++)
            {
                if (curLists[i] != null && curLists[i].m_nId == curTitle)
                {
                    defaultShowTitleID = curTitle;
                    break;
                }
            }
            if (defaultShowTitleID == 0 && curLists.Count > 0)
            {
                defaultShowTitleID = curLists[0].m_nId;
            }
        }

        PreviewTitleByID(defaultShowTitleID);
    }
    #endregion

    #region 内部函数
    private void InitUI()
    {
        uint curTitle = TitleData.CurrentTitle;
       
        // Starts from the page's default tab and switches to the equipped title's tab only when
        // that tab lives on the current page. An equipped title whose tab is on page 1 therefore
        // does not affect page 0.
        m_nCurrentTabID = StaticData.TitleDataMgr.GetDefaultTabID(m_nCurrentPage);
        if (curTitle != 0)
        {
            CTitleInfo info = StaticData.TitleDataMgr.GetTitleInfoByID(curTitle);
            if (null != info)
            {
                //判断是否在当前也，如果不是那么显示当前称号所在的页签下标签。如果是那么使用默认页签
                int tabPage =  StaticData.TitleDataMgr.GetPageByTabID(info.m_nTabID);
                if (tabPage == m_nCurrentPage)
                {
                    m_nCurrentTabID = info.m_nTabID;
                }
            }
        }
         ShowTitleListByTabID(m_nCurrentTabID);
    }
    /// <summary>
    /// 预览选中的称号
    /// </summary>
    /// <param name="titleID"></param>
    private void PreviewTitleByID(uint titleID)
    {
        // Clears the previous effect, time, texts, scale tween and stars first, so an ID with no
        // title info leaves an empty preview.
        ReleaseTransformTitle();
        m_IsShowTime = false;
        m_StrUseTimes.text = string.Empty;
        m_StrContent.text = string.Empty;
        m_TweenScale.Reset();
        ShowStar(0);
        CTitleInfo info = StaticData.TitleDataMgr.GetTitleInfoByID(titleID);
        if (null == info)
            return;
        m_TitleInfo = info;
        m_fTimes = TitleData.GetSurplusTime(titleID);
        // Exact matches on the two sentinel values; any other value starts the per-frame
        // countdown.
        if (m_fTimes == 0)
        {
            m_StrUseTimes.text = SystemTips.GetTipsContent("ChengHao_NoHave");
            m_IsShowTime = false;
        }
        else if (m_fTimes == -1)
        {
            m_StrUseTimes.text = SystemTips.GetTipsContent("ChengHao_Forever");
            m_IsShowTime = false;
        }
        else
        {
            m_IsShowTime = true;
        }
        if (info.m_UIIconName.GetFlagType == TitleResFrom.FromAtlas)
        {
            m_SpriteTitle.gameObject.SetActive(true);
            m_SpriteTitle.spriteName = info.m_UIIconName.m_strName;
            // The atlas path resizes the sprite to that sprite's scale from
            // GlobalFunc.SpriteScale; the particle path loads an effect that appears later in
            // OnLoadTransformTitle.
            m_SpriteTitle.transform.localScale = GlobalFunc.SpriteScale(m_SpriteTitle.atlas, info.m_UIIconName.m_strName);
        }
        else if (info.m_UIIconName.GetFlagType == TitleResFrom.FormParticle)
        {
            m_SpriteTitle.gameObject.SetActive(false);
            LoadTransformTitle(info.m_UIIconName.m_strName);
        }
        m_StrContent.text = info.m_strContent;
        ShowStar(info.m_nRare);
        // Re-enabling the tween after the Reset above replays the preview's scale animation each
        // time a title is previewed.
        m_TweenScale.enabled = true;
    }
    /// <summary>
    /// 时间转化成 x天x时
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    private string ConvertSecondsToDayHour(float seconds)
    {
        // Under a day, hours and minutes are shown, and zero minutes is raised to 1 so a title
        // about to expire never reads as zero. From a day on, days and hours are shown.
        GameTime time = new GameTime(seconds);
        if (time.Day <= 0)
        {
            int displayMinute = time.Minute;
            if (displayMinute <= 0)
            {
                //小于一分钟则默认显示为一分钟。
                displayMinute = 1;
            }

            return SystemTips.GetTipsContent("ChengHao_Hour_Minute", string.Empty, time.Hour.ToString(), displayMinute.ToString());
        }
        return SystemTips.GetTipsContent("ChengHao_Day_Hour", string.Empty, time.Day.ToString(), time.Hour.ToString());
    }
        
    private void Update()
    {
        // Polls remaining time every frame while a timed title is previewed; at zero or below the
        // whole view is rebuilt.
        if (m_IsShowTime &&  null != m_TitleInfo)
        {
            m_fTimes = TitleData.GetSurplusTime(m_TitleInfo.m_nId);
            if (m_fTimes <= 0)
            {
                TitleMissHandle();
            }
            else
            {
                m_StrUseTimes.text = ConvertSecondsToDayHour(m_fTimes);
            }
        }
    }

    private void TitleMissHandle()
    {
        // Rebuilds tab, list and preview, then stops the countdown.
        InitUI();
        m_IsShowTime = false;
    }
    /// <summary>
    /// 显示头衔星数
    /// </summary>
    /// <param name="num"></param>
    private void ShowStar(int num)
    {
        // Shows the first num stars and hides the rest; for example, num 3 with five stars shows
        // indices 0 to 2, and num 0 hides all.
        if (m_StarList != null)
        {
            for (int iIndex = 0; iIndex < m_StarList.Length; iIndex++)
            {
                if(num > iIndex)
                {
                    m_StarList[iIndex].gameObject.SetActive(true);
                }
                else
                {
                    m_StarList[iIndex].gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 异步读取特效
    /// </summary>
    /// <param name="assetName"></param>
    private void LoadTransformTitle(string assetName)
    {
        // The key is remembered before loading so a release can cancel or free it even if loading
        // has not finished.
        m_StrTitleRes = assetName;
        EffectLoader.LoadEffectAsync(assetName, OnLoadTransformTitle);
    } 
    /// <summary>
    /// 特效读取完毕之后的回调
    /// </summary>
    /// <param name="assetName"></param>
    private void OnLoadTransformTitle(string assetName)
    {
        GameObject tempGameObj = EffectLoader.GetEffectSource(assetName);
        if (null != tempGameObj)
        {
            // The clone is placed under m_TitleParent at unit scale, keeps the source's rotation,
            // and is moved recursively onto the UI layer.
            m_TitleGameObj = Instantiate(tempGameObj) as GameObject;
            m_TitleGameObj.transform.parent = m_TitleParent;
            m_TitleGameObj.transform.localScale = Vector3.one;
            m_TitleGameObj.transform.localPosition = new Vector3(0f, 0f, -1f);
            m_TitleGameObj.transform.localRotation = tempGameObj.transform.localRotation;
            CommonFunc.SetLayer(m_TitleGameObj, GameLayer.UI, true);
        }
    }


    private void ReleaseTransformTitle()
    {
        if (null != m_TitleGameObj)
        {
            // DestroyImmediate removes the effect within the same frame, before a following
            // preview can load another.
            DestroyImmediate(m_TitleGameObj);
        }
        if (!string.IsNullOrEmpty(m_StrTitleRes))
        {
            EffectLoader.ReleaseEffect(m_StrTitleRes, OnLoadTransformTitle);
        }
        m_SpriteTitle.gameObject.SetActive(false);
        m_TitleGameObj = null;
        m_StrTitleRes = null;
    }
    #endregion
    #region 响应消息
    /// <summary>
    /// 收到服务器响应之后的回调
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangeTitleResult(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeTitleResult res = msg as GameMsg_S2C_ChangeTitleResult;
        if (null != res)
        {
            // Error code 0 means success, and the new ID is broadcast to list items so their
            // highlights update. Any other code shows a toast whose tip key ends in that code, for
            // example "ChengHaoChange_Error_3" for code 3.
            if (res.m_ErrorCode == 0)
            {
                Messenger<uint>.Broadcast("TITLE_SELECTED", res.m_TitleID);
            }
            else
            {
                string strTips = SystemTips.GetTipsContent("ChengHaoChange_Error_" + res.m_ErrorCode);
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(strTips);
            }
            //每次设置称号之后预览一下该称号
            if (res.m_TitleID != 0)
            {
                PreviewTitleByID(res.m_TitleID);
            }
        }
    }
    /// <summary>
    /// 收到称号时间到，失效的响应
    /// </summary>
    /// <param name="msg"></param>
    private void OnTitleMiss(GameMsgBase msg)
    {
        GameMsg_S2C_SyncTitleInfo tmpMsg =  msg as GameMsg_S2C_SyncTitleInfo;
        // A duration of 0 in the sync message is handled as the title running out.
        if (0 == tmpMsg.m_nDurationTime)
        {
            TitleMissHandle();
        }
    }
    #endregion 
    #region 响应事件
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
    #endregion   
}
