/*
 * One checkbox in an attribute filter group. InitAttrInfo assigns its attribute ID and icon.
 * UpdateAttr asks the data source for the current search location whether any goods of the given
 * type carry that attribute, then enables or greys the box. The box is checked only when it is
 * enabled and matches the last chosen ID. Toggling it reports the attribute to the owning
 * ItemSearch_AttrChooseCtrl, or 0 when the box is unchecked.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.ClothDecompose;
public class ItemSearch_AttrChooseItem : MonoBehaviour
{
    [SerializeField]
    private ItemSearch_AttrChooseCtrl m_ChooseCtrl;
    [SerializeField]
    private UICheckbox m_Checkbox;
    [SerializeField]
    private UISprite m_SpriteAttr;
    [SerializeField]
    private UISprite m_SpriteSelectBg;
    [SerializeField]
    private BoxCollider m_BoxCollider;

    private byte m_nCurAttribute;
    private bool m_IsEnable;

    //---------------------- UI操作 ----------------

    public bool IsEnable
    {
        set
        { 
            // Colour and collider change only when all three references are set. The flag is
            // stored in every case, so IsLastChoose still sees it.
            if(m_SpriteSelectBg && m_BoxCollider && m_SpriteAttr)
            {
                m_BoxCollider.enabled = value;
                m_SpriteSelectBg.color = value ? Color.white : Color.grey;
                m_SpriteAttr.color = value ? Color.white : Color.grey;
            }
            m_IsEnable = value;
        }
    }
    public bool Checked
    {
        get
        {
            bool bIsChecked = false;
            if (m_Checkbox != null)
            {
                bIsChecked = m_Checkbox.isChecked;
            }
            return bIsChecked;
        }
    }
    //----------------- 数据操作 ---------------
    public void UpdateAttrInfo(byte lastAttrID)
    {
        m_Checkbox.isChecked = IsLastChoose(lastAttrID);
    }
    public void InitAttrInfo(byte attrID)
    {
        m_nCurAttribute = attrID;
        m_SpriteAttr.spriteName = HandbookInfoMgr.GetAttrSpriteNameByID(attrID);
    }
    private bool IsLastChoose(byte lastAttrID)
    {
        // A disabled item is never checked, even when it matches the last chosen ID.
        return m_IsEnable && (lastAttrID == m_nCurAttribute);
    }
    public void ResetChooseState(byte lastAttrID)
    {
        m_Checkbox.isChecked = IsLastChoose(lastAttrID);
    }
    //----------------- UI响应 ---------------
    private void OnChooseAttribute()
    {
        // 0 stands for no attribute chosen.
        byte nChooseAttr = (m_Checkbox != null && m_Checkbox.isChecked) ?
            m_nCurAttribute : (byte)0;
        m_ChooseCtrl.ChooseAttr(nChooseAttr);
    }
    //----------------- 界面数据刷新 ---------------
    public void UpdateAttr(GoodsType goodsType, ESerchUIUseAddress useAddress, byte lastAttrID)
    {
        bool bHas = false;
        // Locations not listed in this switch leave bHas false, so the item ends up disabled.
        switch(useAddress)
        {
            case ESerchUIUseAddress.Mall:
                bHas = MallGoodsData.IsHasAttribute(goodsType, m_nCurAttribute);
                break;
            case ESerchUIUseAddress.ItemBag:
                bHas = ItemBagUtils.IsHasAttributeInBag(goodsType, m_nCurAttribute);
                break;
            case ESerchUIUseAddress.ItemBagStore:
                bHas = ItemBagUtils.IsHasAttributeInStore(goodsType, m_nCurAttribute);
                break;
            case ESerchUIUseAddress.HandBook:
                bHas = HandBookUtils.IsHasClothAttrID(goodsType, m_nCurAttribute);
                break;
            case ESerchUIUseAddress.DanceMall:
                bHas = DanceGroupShopData.IsHasAttribute(goodsType, m_nCurAttribute);
                break;
            case ESerchUIUseAddress.StarShowMall:
                bHas = StarShowMallData.IsHasAttribute(goodsType, m_nCurAttribute);
                break;
            case ESerchUIUseAddress.LantaMall:
                bHas = LanternShopData.IsHasAttribute(goodsType, m_nCurAttribute);
                break;
            case ESerchUIUseAddress.StarShowItemBagPick:
                bHas = StarShowUtils.IsHasAttribute(goodsType, m_nCurAttribute);
                break;
            case ESerchUIUseAddress.ClothDecompose:
            // These two locations share one data source, which is also given the location so it
            // can tell them apart.
            case ESerchUIUseAddress.MysticalStore:
                bHas = ClothDecomposeData.IsHasAttribute(useAddress, goodsType, m_nCurAttribute);
                break;

        }
        IsEnable = bHas;
        // This must come after the IsEnable assignment, because the checked state depends on the
        // new enabled flag.
        ResetChooseState(lastAttrID);
    }
}
