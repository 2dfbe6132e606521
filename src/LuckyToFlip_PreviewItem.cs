/*
 * Shows one reward in a preview grid, either an item or a currency amount. SetOverlappedItemCtrl
 * is expected to run before InitItem, because RefreshItem reads the controller, the gender flag
 * used to pick the reward and the radio group root that it stores. InitItem stores the
 * PreviewInfo, and RefreshItem rebuilds the view from it. For equipment the preview button is
 * shown and passes the item to the controller. A checkbox switches between the show and view
 * objects.
 */
using UnityEngine;
using PrideLor.Client.Network.LuckyToFlip;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;

public class LuckyToFlip_PreviewItem : OverlappedItemBase
{
    /// <summary>
    /// Detail button positions: the equipment position applies when the preview button is also
    /// shown, and the item position applies to everything else.
    /// </summary>
    [SerializeField] private Vector3 m_ItemDetailPos = Vector3.zero;
    [SerializeField] private Vector3 m_EquipDetailPos = Vector3.zero;

    [SerializeField] private GlobUI_GoodsItem m_GoodsItem;
    [SerializeField] private GameObject m_ShowGo;
    [SerializeField] private GameObject m_ViewGo;
    
    [SerializeField] private UICheckboxExtern m_CheckboxExtern;
    [SerializeField] private GameObject m_DetailBtn;
    [SerializeField] private GameObject m_PreviewBtn;

    PreviewInfo m_PreviewInfo;
    CItemInfo m_ItemInfo;
    LuckyToFlip_Control m_LuckyCtrl;
    bool m_IsMale;
    Transform m_Parent;

    /// <summary>
    /// The single item is wrapped in an array for the controller. m_ItemInfo is null for currency
    /// rewards, and the preview button is hidden for them.
    /// </summary>
    void OnClickPreview()
    {
        if(null != m_LuckyCtrl)
        {
            m_LuckyCtrl.OnClickShowPreview(new CItemInfo[] { m_ItemInfo });
        }
    }

    void OnActivate(bool isChecked)
    {
        // Checked shows the view object and hides the show object; RefreshItem restores the
        // unchecked state.
        UIUtils.SetActive(m_ShowGo, !isChecked);
        UIUtils.SetActive(m_ViewGo, isChecked);
    }

    #region OverlappedItemBase
    /// <summary>
    /// 初始化界面
    /// </summary>
    public override void InitItem(object data)
    {
        m_PreviewInfo = data as PreviewInfo;
        RefreshItem();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public override void RefreshItem()
    {
        UIUtils.SetActive(m_ShowGo, true);
        UIUtils.SetActive(m_ViewGo, false);
        if(null != m_CheckboxExtern)
        {
            // The box is unchecked without sending a message while the radio root is cleared, then
            // the group root from SetOverlappedItemCtrl is attached again.
            m_CheckboxExtern.radioButtonRoot = null;
            m_CheckboxExtern.CheckedWithoutSendMsg = false;
            m_CheckboxExtern.radioButtonRoot = m_Parent;
        }

        UIUtils.SetActive(m_DetailBtn, true);

        // Money type 0 means an item reward chosen by gender; any other value means a currency
        // amount.
        if(0 == m_PreviewInfo.m_MoneyType)
        {
            PrideLor.Client.Network.RewardItemElem rwItem = m_PreviewInfo.GetRewardItemElem(m_IsMale);
            if(null != rwItem)
            {
                uint itemId = rwItem.m_nItemID;
                // If the item id has no item data, m_ItemInfo becomes null and the detail and
                // preview buttons keep their previous layout.
                m_GoodsItem.InitGlobItem(itemId, rwItem.m_nCount, rwItem.m_nMatune);
                m_ItemInfo = ItemDataMgr.GetByID(itemId);
                if(null != m_ItemInfo)
                {
                    if(m_ItemInfo.IsEquip())
                    {
                        m_DetailBtn.transform.localPosition = m_EquipDetailPos;
                        UIUtils.SetActive(m_PreviewBtn, true);
                    }
                    else
                    {
                        m_DetailBtn.transform.localPosition = m_ItemDetailPos;
                        UIUtils.SetActive(m_PreviewBtn, false);
                    }
                }
            }
            else
            {
                Debug.LogError("The PreviewInfo.RewardItemElem can not be null!");
            }
        }
        else
        {
            m_ItemInfo = null;
            m_DetailBtn.transform.localPosition = m_ItemDetailPos;
            UIUtils.SetActive(m_PreviewBtn, false);
            // Money types not listed here leave the goods item as it was.
            switch(m_PreviewInfo.m_MoneyType)
            {
                case PrideLor.Client.Common.Money_Type.MB:
                    m_GoodsItem.InitGlobItem(PrideLor.Client.Common.ItemNumerical_Type.MCoin, (int)m_PreviewInfo.m_Money);
                    break;
                case PrideLor.Client.Common.Money_Type.GoldCoin:
                    m_GoodsItem.InitGlobItem(PrideLor.Client.Common.ItemNumerical_Type.Money, (int)m_PreviewInfo.m_Money);
                    break;
                case PrideLor.Client.Common.Money_Type.MBbind:
                    m_GoodsItem.InitGlobItem(PrideLor.Client.Common.ItemNumerical_Type.MBCoin, (int)m_PreviewInfo.m_Money);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 销毁界面
    /// </summary>
    public override void DestroyItem()
    {
        
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid = null)
    {
        // ctrl is expected to be an object array holding the controller, a boxed bool gender flag
        // and the parent Transform; the casts throw if it has any other shape.
        object[] paramList = ctrl as object[];
        m_LuckyCtrl = paramList[0] as LuckyToFlip_Control;
        m_IsMale = (bool)paramList[1];
        m_Parent = (Transform)paramList[2];
    }
    #endregion OverlappedItemBase
}
