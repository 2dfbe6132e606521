using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Vehicle;

/// <summary>
/// The vehicle window that a scene's vehicle buttons open with the scene: the player's own
/// vehicles and then the mall's, a page at a time. An own vehicle is asked to be ridden in the
/// scene, and the window closes once the server lets it; a mall vehicle goes to the cart to be
/// bought. A refused ride shows why.
/// </summary>
public class VehicleUI_Control : UIWnd
{
    private const int PAGE_COUNT = 4;

    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UILabel m_PageLabel;

    private DragpanelItemCache<VehicleUI_Item> m_ItemCache;
    private SceneMove m_SceneID = SceneMove.None;
    private int m_Page = 0;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_vehicle; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData.ExData is SceneMove)
        {
            m_SceneID = (SceneMove)wndData.ExData;
        }
        VehicleData.PrepareAllVehicleItemList();
        m_Page = 0;
        ShowPage();
        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUseVehicleRes, OnGetUseVehicleRes);
    }

    private int PageCount
    {
        get { return Mathf.Max(1, (VehicleData.AllVehicleItemCount + PAGE_COUNT - 1) / PAGE_COUNT); }
    }

    private static bool IsOwned(CItemBase item)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        return player != null && player.RoleItem != null && player.RoleItem.GetItemByType(item.ItemInfo.m_nType) != null;
    }

    private void ShowPage()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<VehicleUI_Item>(m_ItemPrefab, m_Grid);
        }
        m_ItemCache.ResetCache();
        List<CItemBase> page = VehicleData.GetVehicleItemListByPage(m_Page, PAGE_COUNT);
        for (int i = 0; i < page.Count; i++)
        {
            VehicleUI_Item item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.gameObject.name = page[i].ItemInfo.m_nType.ToString();
                item.InitVehicleItem(page[i], IsOwned(page[i]), this);
            }
        }
        m_PageLabel.text = (m_Page + 1) + "/" + PageCount;
    }

    public void OnClickVehicle(CItemBase item)
    {
        if (IsOwned(item))
        {
            GameMsg_C2S_RequestUseVehicle msg = new GameMsg_C2S_RequestUseVehicle();
            msg.m_nVehicleID = item.ItemInfo.m_nType;
            msg.m_nSceneID = (ushort)m_SceneID;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestUseVehicleRes);
        }
        else
        {
            CartControl.CallMallCart(CartControl.CartType.Buy, new List<uint> { item.ItemInfo.m_nType });
        }
    }

    /// <summary>
    /// Error 0 is a ride; the others (a full bag, the world only, a wedding on, no change of
    /// vehicle) are tips named by their number.
    /// </summary>
    private void OnGetUseVehicleRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUseVehicleRes res = msg as GameMsg_S2C_RequestUseVehicleRes;
        if (res == null || !UIMgr.IsUIShowing(UIID))
        {
            return;
        }
        if (res.m_nErrorType == 0)
        {
            UIMgr.CloseUI(this);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Vehicle_UseError_" + res.m_nErrorType));
        }
    }

    private void OnClickPrevPage()
    {
        if (m_Page > 0)
        {
            m_Page--;
            ShowPage();
        }
    }

    private void OnClickNextPage()
    {
        if (m_Page < PageCount - 1)
        {
            m_Page++;
            ShowPage();
        }
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
