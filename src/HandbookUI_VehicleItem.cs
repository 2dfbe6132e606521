/*
 * Shows one vehicle entry in the handbook's overlapped grid. The grid hands it a
 * CHandbookVehicleInfo and the owning controller. FillData looks the vehicle up by item id and
 * fills the goods icon and the way-of-gain label. The full-view button passes both records to
 * HandbookUI_VehicleCtrl.FullShowPlayer.
 */
using UnityEngine;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Data.Vehicle;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Handbook;

public class HandbookUI_VehicleItem : OverlappedItemBase
{
	[SerializeField]
	private GlobUI_GoodsItem m_GoodsItem;
	
    [SerializeField]
    private UILabel m_LblWayOfGain;

	CHandbookVehicleInfo m_HandBookVehicleInfo;
	VehicleInfo m_VehicleInfo = null;
	
	private HandbookUI_VehicleCtrl mVehicleCtrl;

	
	public override void InitItem(object data)
	{
		m_HandBookVehicleInfo = data as CHandbookVehicleInfo;
		FillData();
	}
	public override void RefreshItem()
	{
		FillData();
	}
	public override void DestroyItem()
	{
		m_GoodsItem.FreeResourcesAll();
		m_VehicleInfo = null;
	}
	public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
	{
		mVehicleCtrl = ctrl as HandbookUI_VehicleCtrl;
	}

    private void FillData()
    {
        if (m_HandBookVehicleInfo == null)
        {
            return;
        }
        m_VehicleInfo = VehicleMgr.GetVehicleInfoByItemType(m_HandBookVehicleInfo.ItemID);
        // When no vehicle matches the item id, the error is logged and the icon and label keep
        // whatever they showed before.
        if (m_VehicleInfo == null)
        {
            Debug.LogError("HandbookUI_VehicleItem.FillData() can't find VehicleInfo by itemID = " + m_HandBookVehicleInfo.ItemID);
            return;
        }
        m_GoodsItem.InitGlobItem(m_HandBookVehicleInfo.ItemID);
        UIUtils.LabelShow(m_LblWayOfGain, m_HandBookVehicleInfo.WayOfGain);
    }
	
	void OnClickFullBtn()
	{
		// m_VehicleInfo is null here if the lookup failed; the controller's preview coroutine then
		// only toggles its loading indicator.
		mVehicleCtrl.FullShowPlayer(m_HandBookVehicleInfo,m_VehicleInfo);
	}
}
