using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Item;

/// <summary>
/// The bag screen's item click: what a tap on a bag slot does, and the confirmed use of a child
/// item. ItemBag_Item and UseItem call these.
/// </summary>
public partial class ItemBagControl
{
    /// <summary>
    /// A cloth is put on the fitting model, or taken off when it is already on; a usable item in
    /// cooldown shows its remaining time; any other usable item asks to be used.
    /// </summary>
    public void OnClickItem(ItemBag_Item bagItem)
    {
        CItemBase itemBase = bagItem.BagUnitItem;
        if (itemBase == null || itemBase.ItemInfo == null)
        {
            return;
        }

        if (itemBase.IsCloth())
        {
            if (CommonValue.s_PackageType == Package_Type.New && !itemBase.ItemInfo.m_bIsNew)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.PackageSize), OnDownPackageCallBk, null);
            }
            CEquipItem clothItem = (CEquipItem)itemBase;
            IEnumerator itor = m_ItemBagFitting.IsOnCloth(clothItem) ? m_ItemBagFitting.TryOffCloth(clothItem) : m_ItemBagFitting.TryOnCloth(clothItem);
            MainCoroutine.mainCoroutine.StartCoroutine(itor);
        }
        else if (bagItem.InCoolDown)
        {
            bagItem.ShowCoolDownTips();
        }
        else if (itemBase.IsExpandable())
        {
            UseItem(SystemTips.GetTipsContent("ItemBag_SureUsing"), itemBase);
        }
    }

    /// <summary>
    /// A child item, once confirmed, is used like any other item.
    /// </summary>
    void ConfirmUseGetChildItem(object param)
    {
        ConfirmUseItem(param);
    }
}
