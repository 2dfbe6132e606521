///  @ UIHeadBorder_Ctrl.cs

using static PrideLor.Client.Data.StaticData;
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.HeadBorder;

using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.HeadBorder;

/// <summary>
/// 所有有关于 头衔 的 处理, 需要与 头衔人物模块的 ”UI相机“ 物体给绑定
/// <param name="mTabLappedGrid">头衔类型</param>
/// <param name="mMainPanel">Player Photo按钮上的主面板.设置为禁用</param>
/// <param name="UIPhoto_Panel">头衔列表面板</param>
/// </summary>
public class UIHeadBorder_Ctrl : NetMonoBehaviour, IUpdatePageHandler
{
    /// <summary>
    /// 设置头衔的委托方法
    /// </summary>
    /// <param name="headBorderId">头衔id</param>
    public event Callback<ushort> selectedEvent;

    /// <summary>
    /// Tab currently shown in the list. RefreshUI sets it from the page or from the equipped
    /// border.
    /// </summary>
    public uint CurrentTabID { get { return mCurrentTabID; } }

    #region 自定义的公开变量

    #region Logic section

    [SerializeField]
    private OverlappedGrid mTabLappedGrid;//头衔类型

    [SerializeField]
    private UIPanel mMainPanel;//Player Photo按钮上的主面板

    /// <summary>
    /// Inspector value that the code shown here does not read.
    /// </summary>
    [SerializeField]
    private Vector3 mShiftOffset = Vector3.zero;

    [SerializeField]
    private UIDraggableGrid mDragGrid_PhotoBox;//列表数据
    [SerializeField]
    private UIDraggablePanel mDragPanel_PhotoBox;//头衔列表面板
    #endregion

    #region Preview section

    [Header("Preview section")]
    [SerializeField]
    private GameObject[] mStarArr;

    [SerializeField]
    private UILabel mLblUseTimes;//有效截至时间
    [SerializeField]
    private UILabel mLblWayOfGain;//头衔获得方式
    [SerializeField]
    private UITexture mPhotoBoxIcon;
    #endregion

    #endregion

    #region 自定义的私有变量
    private uint mCurrentTabID;//当前的type类型
    private string photoBoxIconName;

    /// <summary>
    /// 类型到几页
    /// </summary>
    private int mCurrentPage = -1;
    /// <summary>
    /// 是否显示倒计时
    /// </summary>
    private bool mIsShowCoolDown = false;
    /// <summary>
    /// Head border shown in the preview. Update reads it for the countdown.
    /// </summary>
    private CHeadBorderInfo mShowPhotoBoxInfo;

    /// <summary>
    /// 倒计时时间 (默认-1:无限使用)
    /// </summary>
    private float m_fCoolTimes = -1f;

    /// <summary>
    /// ID sent in the last change request. The server reply handler applies it, so a second request
    /// sent before the reply comes back replaces the ID that will be applied.
    /// </summary>
    private ushort m_nWillChangedheadBorderId;
    #endregion


    #region unity methods
    /**
    注意:要绑定 UI
    */
    private void Awake()
    {
        if (mDragGrid_PhotoBox != null)
        {
            //绑定  DraggableItem类 和 UIPhotoBoxCtrl类
            mDragGrid_PhotoBox.AttachData(this);

            //绑定 UIDraggableGrid类 和 UIDraggablePanel类
            mDragGrid_PhotoBox.AttachData(mDragPanel_PhotoBox);
        }

    }

    private void Start()
    {
        // Listens for the change reply and for the sync push from the server. The sync push
        // redraws the current page.
        NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_HeadBoder_Change, OnHeadBoderChangeRes);
        NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_HeadBorder_Sync, OnHeadBorderSyncRes);
    }

    private void Update()
    {
        if (mIsShowCoolDown == true)
        {
            if (mShowPhotoBoxInfo == null)
            {
                mIsShowCoolDown = false;
                return;
            }

            // The remaining time is fetched again every frame instead of being counted down
            // locally, so the countdown follows the head border data.
            m_fCoolTimes = HeadBorderData.GetSurplusTime(mShowPhotoBoxInfo.PhotoBoxID);
            if (m_fCoolTimes <= 0f)
            {
                // Once the border has expired, the whole current page is redrawn so the list and
                // the preview show the new state, and the countdown stops.
                RefreshUI(mCurrentPage);
                mIsShowCoolDown = false;
                return;
            }
            UIUtils.LabelShow(mLblUseTimes, ConvertSecondsToDayHour(m_fCoolTimes));
        }
    }
	#endregion

	#region open methods
	/// <summary>
	/// 打开界面时候
	/// </summary>
	public void OnInitUI()
	{
		if (mMainPanel != null)
		{
			// Disables the photo window's main panel while this picker is open. OnClickClose turns
			// it back on.
			mMainPanel.enabled = false;
		}

        gameObject.SetActive(true);
		if (mTabLappedGrid != null)
        {
            //把现存头衔类型更新到格子
            mTabLappedGrid.RefreshGrid<CHeadBorderTabInfo>(HeadBorderMgr.GetTabInfoList(), this, this);

            if (HeadBorderData.CurrentPhotoBoxID != 0)
            {
                // When a border is equipped, the picker opens on the page that holds it. Otherwise
                // the tab grid shows its default page.
                mCurrentPage = HeadBorderMgr.GetPageByPhotoBoxID(HeadBorderData.CurrentPhotoBoxID);
                mTabLappedGrid.ShowPage(mCurrentPage);
            }
		}
	}

	/// <summary>
	/// 关闭界面时候
	/// </summary>
	public void OnHideUI()
	{
		ReleasePhotoBoxIcon();

        mCurrentPage = -1;
        gameObject.SetActive(false);
	}
	#endregion

	#region private methods

	/// <summary>
	/// 请求 更换称号
	/// </summary>
	public void RequestChangePhotoBox(ushort headBorderId)
	{
        //注意!!! ---- 头衔 切换 的唯一入口!!  信任类
	    m_nWillChangedheadBorderId = headBorderId;
        // Choosing the border that is already equipped sends 0, so on success the current border
        // is cleared and no border is equipped.
        if (HeadBorderData.CurrentPhotoBoxID == headBorderId)
        {
            m_nWillChangedheadBorderId = 0;
        }
        NetworkMgr.SendMsg(new GameMsg_C2S_HeadBorder_Change{ m_nHeadBorderID = m_nWillChangedheadBorderId });
        // Starts waiting on the change reply; OnHeadBoderChangeRes applies the result.
        MsgWaitMgr.StartWaiting( GameMsgType.MSG_S2C_HeadBoder_Change );
        // The preview shows the chosen ID right away, even when the request is a removal and 0 was
        // sent.
        PreviewPhotoBox(headBorderId);
	}

	/// <summary>
	/// 显示头衔列表通过类型ID
	/// teb 转移到 更改tabType
	/// </summary>
	/// <param name="tabType"></param>
	public void ShowPhotoBoxListByTabID(ushort tabID)
	{
		List<CHeadBorderInfo> photoList = HeadBorderData.GetPhotoBoxListByTabID(tabID);
		AddGridData(photoList);

        ushort headBorderId = 0;
        // 找到当前拥有的称号
        // 没有可以研究, 当前预览较显眼
        if (photoList != null)
        {
            for (int i = 0; i < photoList.Count; i++)
            {
                if(photoList[i] == null)
                {
                    continue;
                }

                if(photoList[i].PhotoBoxID == HeadBorderData.CurrentPhotoBoxID)
                {
                    headBorderId = HeadBorderData.CurrentPhotoBoxID;
                    break;
                }
            }

            // 当前已经装备
            if (selectedEvent != null)
            {
                // Listeners get the equipped ID if it is in this tab, and 0 if it is not. This
                // fires before the preview falls back to the first item.
                selectedEvent(headBorderId);
            }
            // 默认选中第一个
            if (headBorderId == 0 && photoList.Count > 0)
            {
                // If nothing in this tab is equipped, the first entry is previewed. For example, a
                // tab holding IDs 12 and 15 with 20 equipped fires 0 and then previews 12.
                headBorderId = photoList[0].PhotoBoxID;
            }
        }

        PreviewPhotoBox(headBorderId);
	}

	/// <summary>
	/// 标签 更新到下一页 刷新数据
	/// </summary>
	/// <param name="curPage">Current page.</param>
	/// <param name="totalPage">Total page.</param>
	public void OnUpdatePage(int curPage, int totalPage)
	{
        // 刷新UI
        RefreshUI(curPage);
	}
    #endregion

    #region PreviewPhotoBox region

    /// <summary>
    /// 刷新UI
    /// </summary>
    /// <param name="newTabPage"></param>
    private void RefreshUI(int newTabPage)
    {
        // Starts from the default tab for this page. The meaning of the second argument is set by
        // HeadBorderMgr.
        mCurrentTabID = HeadBorderMgr.GetDefaultTabID(newTabPage, 4);

        if(HeadBorderData.CurrentPhotoBoxID != 0)
        {
            CHeadBorderInfo currHeadBorder = HeadBorderMgr.GetPhotoBoxInfoByID(HeadBorderData.CurrentPhotoBoxID);
            if (currHeadBorder != null)
            {
                int page = HeadBorderMgr.GetPageByPhotoBoxID(currHeadBorder.PhotoBoxID);

                // The equipped border's tab is used only when that border is on the page being
                // shown, so the equipped border is highlighted without jumping to another page.
                if (page == newTabPage)
                {
                    mCurrentTabID = currHeadBorder.TabID;
                }
            }
        }

        mCurrentPage = newTabPage;
        ShowPhotoBoxListByTabID((ushort)mCurrentTabID);
    }
    /// <summary>
    /// 预览打开的称号
    /// </summary>
    /// <param name="photoBoxID"></param>
    private void PreviewPhotoBox(ushort photoBoxID)
    {
        // Releases the previous icon first, so that a load still in flight cannot put the old
        // image on the new preview.
        ReleasePhotoBoxIcon();

        //显示右边预览
        mShowPhotoBoxInfo = HeadBorderMgr.GetPhotoBoxInfoByID(photoBoxID);
        // With no info for the ID, for example 0, the preview clears its stars and leaves the
        // labels as they were.
        if (mShowPhotoBoxInfo == null)
        {
            ShowStar(0);
            return;
        }

        #region 图标 状态 
        //其他预览定义
        photoBoxIconName = mShowPhotoBoxInfo.PhotoBoxIcon;
        if (!string.IsNullOrEmpty(photoBoxIconName))
        {
            IconLoader.LoadTextureAsync(photoBoxIconName, LoadPhotoBoxIconFinished);
        }

        mIsShowCoolDown = false;

        m_fCoolTimes = HeadBorderData.GetSurplusTime(mShowPhotoBoxInfo.PhotoBoxID);

        //头衔尚未获得
        if (m_fCoolTimes == 0)
        {
            UIUtils.LabelShow(mLblUseTimes, SystemTips.GetTipsContent("ChengHao_NoHave"));
        }
        else if (m_fCoolTimes == -1)
        {
            UIUtils.LabelShow(mLblUseTimes, SystemTips.GetTipsContent("ChengHao_Forever"));
        }
        else
        {
            // A positive remaining time turns on the countdown, and Update writes the label every
            // frame from then on.
            mIsShowCoolDown = true;
        }

        #endregion

        UIUtils.LabelShow(mLblWayOfGain, mShowPhotoBoxInfo.WayOfGain);

        ShowStar(mShowPhotoBoxInfo.Rare);
    }

    #endregion

    private void ReleasePhotoBoxIcon()
    {
        UIUtils.SetActive(mPhotoBoxIcon, false);

        if (mPhotoBoxIcon != null)
        {
            mPhotoBoxIcon.mainTexture = null;
        }
        if (!string.IsNullOrEmpty(photoBoxIconName))
        {
            // The release uses the same callback that was passed to LoadTextureAsync, which
            // matches the load it cancels.
            IconLoader.ReleaseTexture(photoBoxIconName, LoadPhotoBoxIconFinished);
        }
        photoBoxIconName = null;
    }

    /// <summary>
    /// 加载头衔完成的回调
    /// </summary>
    /// <param name="resName"></param>
    private void LoadPhotoBoxIconFinished(string resName)
    {
        Texture iconTex = IconLoader.GetTexture(resName);
        if (iconTex != null && mPhotoBoxIcon != null)
        {
            mPhotoBoxIcon.mainTexture = iconTex;
            mPhotoBoxIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(iconTex);
            UIUtils.SetActive(mPhotoBoxIcon, true);
        }
    }

	private void ShowStar(int num)
	{
		if (mStarArr != null)
		{
			for (int i = 0; i < mStarArr.Length; i++)
			{
				// Turns on the first num stars and turns off the rest. With a rarity of 3 and 5
				// star objects, indices 0 to 2 are on and 3 to 4 are off.
				UIUtils.SetActive(mStarArr[i], (num > i));
			}
		}
	}

	/// <summary>
	/// 左上角显示的 - 秒数转换
	/// </summary>
	/// <returns></returns>
	private string ConvertSecondsToDayHour(float seconds)
	{
		var gameTime = new GameTime(seconds);
		// Under one day the label shows hours and minutes, and from one day up it shows days and
		// hours.
		if (gameTime.Day <= 0)
		{
            int min = gameTime.Minute;
            if (min <= 0)
            {
                // A Minute of 0 or less is shown as 1, so the label never reads zero minutes while
                // time is left.
                min = 1;
            }
		    return SystemTips.GetTipsContent("ChengHao_Hour_Minute", string.Empty, gameTime.Hour.ToString(), min.ToString());
		}
		return SystemTips.GetTipsContent("ChengHao_Day_Hour", string.Empty, gameTime.Day.ToString(), gameTime.Hour.ToString());
	}



    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void OnClickClose()
    {
        if (mMainPanel != null)
        {
            mMainPanel.enabled = true;
        }
        gameObject.SetActive(false);
    }


	/// <summary>
	/// 绑定头衔列表
	/// </summary>
	/// <param name="datas">数据源</param>
	private void AddGridData(List<CHeadBorderInfo> datas)
	{
		// Clears the grid before adding items, so switching tabs never mixes lists. A null list
		// leaves the grid empty.
		mDragGrid_PhotoBox.ClearData();

		if (datas != null)
		{
			for (int i = 0; i < datas.Count; i++)
			{
				mDragGrid_PhotoBox.AddData(datas[i]);
			}
		}

		mDragGrid_PhotoBox.RefreshGrid();
		// Scrolls back to the top, so a new list does not start at the old scroll position.
		mDragPanel_PhotoBox.ResetPosition();
	}

	/// <summary>
	/// 更换头衔返回
	/// </summary>
	/// <param name="msg"></param>
	private void OnHeadBoderChangeRes(GameMsgBase msg)
	{
		var msgRes = msg as GameMsg_S2C_HeadBorder_Change;
		if (msgRes != null)
		{
			if (msgRes.m_nError == 0)
			{
			    // The stored ID is applied only when the server reports no error. The change event
			    // then lets subscribers, such as the photo window's border, redraw.
			    HeadBorderData.CurrentPhotoBoxID = m_nWillChangedheadBorderId;
                if (selectedEvent != null)
                {
                    selectedEvent(m_nWillChangedheadBorderId);
                }
                HeadBorderData.CurrentHeadBorderChanged(m_nWillChangedheadBorderId);
			}
			else
			{
				// Error codes are turned into tip keys by adding the code to a fixed prefix, so
				// each server error needs its own tip entry.
				DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti((SystemTips.GetTipsContent("HeadBorderChange_Error_" + msgRes.m_nError)));
			}
		}
	}

    private void OnHeadBorderSyncRes(GameMsgBase msg)
    {
        var msgRes = msg as GameMsg_S2C_HeadBoder_Sync;
        if (msgRes != null)
        {
            RefreshUI(mCurrentPage);
        }
    }
}
