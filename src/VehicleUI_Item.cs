using UnityEngine;
using PrideLor.Client.Network.Item;

/// <summary>
/// One vehicle of the vehicle window: its goods icon, a sign when the player owns it, and its
/// button.
/// </summary>
public class VehicleUI_Item : DragpanelItem
{
    [SerializeField]
    private GlobUI_GoodsItem m_GoodsItem;
    [SerializeField]
    private GameObject m_OwnedSign;

    private CItemBase m_Item;
    private VehicleUI_Control m_Control;

    public void InitVehicleItem(CItemBase item, bool owned, VehicleUI_Control control)
    {
        m_Item = item;
        m_Control = control;
        m_GoodsItem.InitGlobItem(item.ItemInfo.m_nType);
        m_OwnedSign.SetActive(owned);
    }

    private void OnClick()
    {
        if (m_Item != null && m_Control != null)
        {
            m_Control.OnClickVehicle(m_Item);
        }
    }
}
