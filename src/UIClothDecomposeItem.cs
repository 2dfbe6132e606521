/*
 * Draws one item tile in an overlapped grid and switches between a preview mode and a check mode,
 * following the grid controller it is given. InitItem stores the item and calls RefreshItem.
 * RefreshItem sets the icon, the check box or detail view and the tile's offset, along with the
 * low and high debris counts worked out from the item. In check mode a click asks the controller
 * to accept the new check state before the tile shows it. In preview mode a click forwards the
 * item and asks for an equip preview. Without a controller from SetOverlappedItemCtrl, mode layout
 * and clicks are skipped.
 */
using UnityEngine;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ClothDecompose;

public class UIClothDecomposeItem : OverlappedItemBase
{
    private CItemBase m_Data;
    [SerializeField]
    private GlobUI_GoodsItem m_GlobItem;
    [SerializeField]
    private GameObject m_GoCheckMark;
    [SerializeField]
    private GameObject m_GoCheckBox;
    [SerializeField]
    private GameObject m_GoDetail;
    [SerializeField]
    private GameObject m_GoCollocation;
    [SerializeField]
    private Transform m_TransMove;
    [SerializeField]
    private Vector3 m_PosPriview = Vector3.zero;
    [SerializeField]
    private Vector3 m_PosChoose = Vector3.zero;
    [SerializeField]
    private UIDecomposeDebrisDic m_DebrisDic;
    [SerializeField]
    private UIPivotGrid m_GridPrice;
    [SerializeField]
    private UIOverlappedContents m_OverlappedContent;

    private bool m_IsChecked;
    private bool IsChecked
    {
        get { return m_IsChecked; }
        // The check mark is touched only when the value changes.
        set
        {
            if (value != m_IsChecked)
            {
                m_IsChecked = value;
                UIUtils.SetActive(m_GoCheckMark, value);
            }
        }
    }
    private bool DecomposeMode
    {
        // Without a controller the tile counts as preview mode.
        get { return m_Ctrl == null ? false : m_Ctrl.IsCheckMode; }
    }

    private UIClothDecomposeGrid m_Ctrl;
    public override UIOverlappedContents OverlappedContents
    {
        get { return m_OverlappedContent; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        // Hidden directly, because setting IsChecked to false when it is already false would not
        // reach the mark.
        UIUtils.SetActive(m_GoCheckMark, false);
        IsChecked = false;
    }

    // Unity Event
    void OnDrag()
    {
        if (m_Ctrl != null)
        {
            m_Ctrl.OnDragItem();
        }
    }

    public override void InitItem(System.Object data)
    {
        // Data that is not a CItemBase becomes null, and the refresh then takes the release
        // branch.
        m_Data = data as CItemBase;
        RefreshItem();
    }

    public override void RefreshItem()
    {
        if (m_Data != null)
        {
            CItemInfo itemInfo = m_Data.ItemInfo;
            m_GlobItem.InitGlobItem(itemInfo.m_nType);

            if (m_Ctrl != null)
            {
                bool bCheck = DecomposeMode;
                if (bCheck)
                {
                    // The check state is read from the controller for this item, so the tile
                    // mirrors its selection. Outside check mode m_IsChecked keeps its last value.
                    IsChecked = m_Ctrl.IsChecked(m_Data);
                }

                bool bCollocation = ClothDecomposeData.HasCollocation(m_Data);

                // Collocation items cannot be checked. In check mode their box is hidden and the
                // collocation marker is shown instead.
                UIUtils.SetActive(m_GoCheckBox, bCheck && !bCollocation);
                UIUtils.SetActive(m_GoDetail, !bCheck);
                // m_TransMove sits at m_PosChoose in check mode and at m_PosPriview otherwise.
                UIUtils.SetLocalPersition(m_TransMove, bCheck ? m_PosChoose : m_PosPriview);

                UIUtils.SetActive(m_GoCollocation, bCheck && bCollocation);
            }

            if (m_DebrisDic != null)
            {
                ushort nLowCount = 0;
                ushort nHighCount = 0;
                // Both counts come from the effect level and the cloth position cast to
                // ItemCloth_Type, and they are written even when zero.
                ClothDecomposeData.ComputeDebrisCount(itemInfo.m_EffectLevel, (ItemCloth_Type)itemInfo.GetClothPos(), out nLowCount, out nHighCount);
                m_DebrisDic.SetDebrisCount(UIDecomposeDebrisType.Low, nLowCount);
                m_DebrisDic.SetDebrisCount(UIDecomposeDebrisType.High, nHighCount);
            }


            if (m_GridPrice != null)
            {
                // Runs after the debris counts are set.
                m_GridPrice.Reposition();
            }
        }
        else
        {
            if (m_GlobItem != null)
            {
                // With no item, the icon's resources are released instead of drawn.
                m_GlobItem.FreeResourcesAll();
            }
        }
    }

    public override void DestroyItem()
    {

    }

    public override void SetOverlappedItemCtrl(System.Object ctrl, UISimpleGrid grid)
    {
        // Any other controller type leaves m_Ctrl null, and the grid argument is not used.
        m_Ctrl = ctrl as UIClothDecomposeGrid;
    }

    // Unity Event
    void OnClick()
    {
        if (m_Ctrl != null)
        {
            if (DecomposeMode)
            {
                bool bCollocation = ClothDecomposeData.HasCollocation(m_Data);
                // In check mode, clicks on collocation items are ignored.
                if (!bCollocation)
                {
                    // The mark flips only when the controller accepts the change, so a refused
                    // check leaves the tile as it was.
                    if (m_Ctrl.OnCheckItem(!IsChecked, m_Data))
                    {
                        IsChecked = !IsChecked;
                    }
                }
            }
            else
            {
                if (m_Data != null)
                {
                    // The item goes to the controller first, then an equip preview is requested
                    // for its info.
                    m_Ctrl.OnClickItem(m_Data);
                    m_Ctrl.RequestPreviewEquip(m_Data.ItemInfo);
                }
            }
        }
    }
}
