/*
 * Child home window that shows each child in its own slot, keeps those slots in step with server
 * replies, and switches two rendering layers of the back camera on and off. When the window is
 * shown, InitWnd binds slot i of m_OperateBase to ChildData.GetAttrByIndex(i) and turns the mask
 * off. Replies for sending a child away, dressing up, divorce and mall goods either redraw the
 * slots, rebind them, or open the child shop. m_NeedMask is set only through ChangeMask, which the
 * "CHILD_BAGOPEN" message and window refreshes call, and while it is true the send-away and
 * divorce tip boxes are skipped.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Network.Mall;
using UnityEngine;

/// <summary>
/// 孩子主界面
/// </summary>
public class ChildHomeCtrl : UIWnd
{
    /// <summary>
    /// Child slots in display order; the entry at index i shows the child at index i in ChildData,
    /// and null entries are skipped.
    /// </summary>
    [SerializeField]
    private ChildOperateBase[] m_OperateBase;

    /// <summary>
    /// Camera whose culling mask ChangeMask edits; slots also use it to turn their back object's
    /// position into a screen point.
    /// </summary>
    [SerializeField]
    private Camera m_BackCamera;

    [SerializeField]
    private Camera m_MainUICamera;

    /// <summary>
    /// Mirrors the last value passed to ChangeMask; while true, the send-away and divorce handlers
    /// skip their tip boxes.
    /// </summary>
    private bool m_NeedMask;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_childhome; }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Added here and removed in OnDisable, so each enable keeps one active listener.
        Messenger<bool>.AddListener("CHILD_BAGOPEN", ChangeMask);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger<bool>.RemoveListener("CHILD_BAGOPEN", ChangeMask);
    }

    void OnDestroy()
    {
        ClearData();
    }

    void Start()
    {
        // Handlers are registered once in Start; the mall reply answers RequestMallGoods.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, OnGetGoodsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendAwayChildRes, OnSendAwayChildRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChildDressUpRes, OnChildDressUpRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, OnRequestDivorceSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, OnNotifyDivorced);
    }

    private void OnGetGoodsResult(GameMsgBase Msg)
    {
        GameMsg_S2C_MallGoodsInfo msgInfo = Msg as GameMsg_S2C_MallGoodsInfo;
        if (msgInfo != null)
        {
            // Only replies for child-type goods open the shop; other mall replies are ignored.
            if (msgInfo.nGoodType == (int)EMallItemType.Child)
            {
                ShowChildShopUI();
            }            
        }
    }

    private void OnSendAwayChildRes(GameMsgBase Msg)
    {
        GameMsg_S2C_SendAwayChildRes msgInfo = Msg as GameMsg_S2C_SendAwayChildRes;
        // A result code of 0 counts as success here, while the dress-up reply counts 1 as success.
        if (msgInfo != null && msgInfo.m_requestRes == 0)
        {
			// The refresh is silent when masked or when the main player sent the child away;
			// otherwise the partner's action is shown with the couple name and child name, and the
			// refresh runs after OK.
			if(m_NeedMask || msgInfo.m_RoleID == CommonLogicData.MainPlayerID)
			{
				RefreshWndShow();
			}
			else
			{
				string tips = SystemTips.GetTipsContent("MsgBox_ChildSendAway", CoupleData.CoupleName, msgInfo.m_ChildName);
				TipsBoxMgr.ShowOKTipsBox(tips, RefreshWndShow);
			}
        }
    }

    private void OnChildDressUpRes(GameMsgBase Msg)
    {
        GameMsg_S2C_ChildDressUpRes msgInfo = Msg as GameMsg_S2C_ChildDressUpRes;
        if (msgInfo != null && msgInfo.m_requestRes == 1)
        {
            RefreshWndShow();
        }
    }

    private void OnRequestDivorceSuc(GameMsgBase Msg)
    {
		if(!m_NeedMask)
		{
	        // After OK, InitWnd rebinds every slot from the current ChildData and turns the mask
	        // off.
	        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Child_Divorce"), InitWnd);
		}
    }

    private void OnNotifyDivorced(GameMsgBase Msg)
    {
		if(!m_NeedMask)
		{
	        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Child_Divorce"), InitWnd);
		}
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Slots are bound before the base window logic runs.
        InitWnd();
        base.OnShowWnd(wndData);
    }

    private void InitWnd()
    {
        InitChildModel();
        ChangeMask(false);
    }

    private void ClearData()
    {
        ChildData.ClearChildData();
    }
    public override void OnRefreshWnd()
    {
        base.OnRefreshWnd();
        // Every refresh turns the mask off again.
        ChangeMask(false);
    }

    private void InitChildModel()
    {
        int i = 0;
        // A null array counts as zero slots, so the loop does nothing.
        int iLen = m_OperateBase == null ? 0 : m_OperateBase.Length;
        ChildOperateBase operateBase = null;
        ChildAttr attr = null;
        for (; i < iLen; i++)
        {
            operateBase = m_OperateBase[i];
            if (operateBase == null)
            {
                continue;
            }
            attr = ChildData.GetAttrByIndex(i);
            // A slot with no child at its index is hidden, but SetChildInfo still runs with null
            // so the slot's CurrentAttr becomes null.
            UIUtils.SetActive(operateBase, attr != null);
            operateBase.SetChildInfo(attr, this);
            // Called after SetChildInfo so the slot is moved onto the screen point of its back
            // object.
            operateBase.ChangePos(m_BackCamera, m_MainUICamera);
        }
    }

    public void OpenBagByDressUp(ChildAttr m_operateNewChild)
    {
        // The child's attributes go to the bag window as extra data, together with this window's
        // id.
        UIMgr.ShowUISync(UIFlag.ui_childbag, this.UIID,m_operateNewChild);
    }

    private void RequestMallGoods()
    {
        MsgSender.SendMsg<GameMsg_C2S_MallGoodsInfo>(
            (GameMsg_C2S_MallGoodsInfo msg) =>
            {
                if (msg != null)
                {
                    msg.nGoodType = (int)EMallItemType.Child;
                }
            }
          , GameMsgType.MSG_S2C_MALL_GETGOODSRESULT
        );
    }

    public void RefreshWndShow()
    {
        ChildOperateBase operateBase = null;
        bool bRefresh = false;
        int i = 0;
        int iLen = m_OperateBase == null ? 0 : m_OperateBase.Length;
        for (; i < iLen; i++)
        {
            operateBase = m_OperateBase[i];
            if (operateBase == null)
            {
                continue;
            }
            // A slot whose child is no longer in ChildData, for example after a send-away, is
            // cleared and hidden; the other slots redraw their labels and keep their models.
            bRefresh = ChildData.ContainChild(operateBase.CurrentAttr);
            if (!bRefresh)
            {
                operateBase.ClearBaseData();
            }
            else
            {
                operateBase.InitShowUI();
            }
            UIUtils.SetActive(operateBase, bRefresh);
        }
    }

    private void OnClickChildBag()
    {
        UIMgr.ShowUISync(UIFlag.ui_childbag, this.UIID);
    }

    private void OnClickChildShop()
    {
        // On the first click the goods are requested, and the shop opens later from
        // OnGetGoodsResult; once the goods are loaded, the shop opens at once.
        if (!ChildShopData.IsChildGoodsLoaded)
        {
            RequestMallGoods();
        }
        else
        {
            ShowChildShopUI();
        }
    }

    private void ShowChildShopUI()
    {
        UIMgr.ShowUISync(UIFlag.ui_childshop, this.UIID);
    }

    private void OnClickClose()
    {
        // Child data is cleared before the window closes; OnDestroy clears it as well.
        ClearData();
        UIMgr.CloseUI(this);
    }

    /// <summary>
    ///  遮罩层，切换背景相机对第9、10层的渲染
    /// </summary>
    private void ChangeMask(bool needMask)
    {
        // The flag is stored even when there is no back camera.
        m_NeedMask = needMask;
        if (null != m_BackCamera)
        {
            int cullMask = m_BackCamera.cullingMask;

            if (needMask)
            {
                // Each layer is one bit of the mask: if a layer's value were 9, its bit would be 1
                // << 9 = 512, and & ~512 clears only that bit while | 512 sets it, leaving every
                // other layer as it was.
                cullMask &= ~(1 << (int)GameLayer.Player_UI);
                cullMask &= ~(1 << (int)GameLayer.Player_Title);
            }
            else
            {
                cullMask |=  (1 << (int)GameLayer.Player_UI);
                cullMask |= (1 << (int)GameLayer.Player_Title);
            }

            m_BackCamera.cullingMask = cullMask;
        }
    }
}
