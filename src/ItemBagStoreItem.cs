/*
 * Shows one storage slot in one of three forms: a real item with its icon and valid time, an empty
 * capacity slot when the entry has no item info, or the add button when the entry is null.
 * InitItem sets the slot from a list entry, and RefreshItem updates it in place; both read arrange
 * mode from the control given through SetHandler. In arrange mode the slot is masked and swings,
 * offering either a move-to-bag or a cancel button. During two bag guide steps it points the guide
 * at itself. NGUI input on the slot is forwarded to the same control.
 */
using UnityEngine;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;


public class ItemBagStoreItem : DragpanelItem
{
    [SerializeField]
	private GlobUI_GoodsItem m_Item;
    [SerializeField]
    private UILabel m_LableValidTime;

    [SerializeField]
    private GameObject m_BtnToItemBag;
    [SerializeField]
    private GameObject m_BtnCancel;
    [SerializeField]
    private GameObject m_ItemContent;
    [SerializeField]
    private GameObject m_GOItemBg;
    [SerializeField]
    private GameObject m_AddContent;
    [SerializeField]
    private GameObject m_Mask;
    [SerializeField]
    private Animation m_SwingAni;

    [SerializeField]
    private ArrangeTween m_ArrangeTween;

    [SerializeField]
    private Transform m_NewGuideDock;

    [SerializeField]
    private Transform m_NewGuideDockTL;

    [SerializeField]
    private Transform m_NewGuideDockBR;

    [SerializeField]
    private Transform m_GuideNodeBtnToBag;

    private ItemBagControl mItemBagControl;
    private CItemBase m_ItemBase;
    /// <summary>
    /// Last seen arrange mode, kept so RefreshItem can play the arrange tween only when the mode
    /// turns on.
    /// </summary>
    private bool mInArrange;

    public CItemBase ItemBase
    {
        get { return m_ItemBase; }
    }

    public void SetHandler(ItemBagControl ctrl)
    {
        mItemBagControl = ctrl;
    }

    public void InitItem(CItemBase itemBase)
    {
        m_ItemBase = itemBase;
        // A tween or swing left from the previous entry is stopped and arrange mode re-read before
        // the new entry is shown.
        m_ArrangeTween.Stop();
        mInArrange = InArrange();
        SetDragState(true);
        StopSwing();

        // A null entry is the add button; an entry without ItemInfo is overridden below to show
        // only the background.
        m_AddContent.SetActive(itemBase == null);
        m_GOItemBg.SetActive(itemBase != null);
        m_ItemContent.SetActive(itemBase != null);

        if (itemBase != null)
        {
            if (itemBase.ItemInfo == null)
            {
                m_AddContent.SetActive(false);
                m_ItemContent.SetActive(false);
                m_GOItemBg.SetActive(true);
            }
            else
            {
                // Only entries with ItemInfo reach RefreshItemState, which ShowBagGuide relies on
                // when it reads ItemInfo.
                m_Item.InitGlobItem(itemBase.ItemInfo.m_nType);
                RefreshItemState(itemBase);
                RefreshItemData(itemBase);
            }
        }
    }

    public void RefreshItem()
    {
        if (m_ItemBase != null)
        {
            if (m_ItemBase.ItemInfo != null)
            {
                RefreshItemData(m_ItemBase);

                RefreshItemState(m_ItemBase);
                
                bool nowArrange = InArrange();
                // The tween plays on the change into arrange mode, not on each refresh while
                // arranging.
                if (mInArrange != nowArrange)
                {
                    if(nowArrange)
                        m_ArrangeTween.Play();
                }
                mInArrange = nowArrange;
            }
        }
    }

    #region refresh

    void RefreshItemState(CItemBase itemBase)
    {
        // Dragging is switched on first; ShowBagGuide may turn it off again for the guide item.
        SetDragState(true);      // 非拖动状态
        bool canArrange = InArrange();
        StopSwing();
        if (canArrange)
        {
            // In arrange mode, an item the control can revoke gets the cancel button, and any
            // other gets the move-to-bag button.
            bool canRevoke = CanRevoke(itemBase);
            m_BtnToItemBag.SetActive(!canRevoke);
            m_BtnCancel.SetActive(canRevoke);
        }
        else
        {
            m_BtnToItemBag.SetActive(false);
            m_BtnCancel.SetActive(false);
        }

        m_Mask.SetActive(canArrange);
        if (canArrange)
        {
            m_SwingAni.Play();
        }
        ShowBagGuide();

    }

    void ShowBagGuide()
    {
        // The guide item type is set by the grid in RequestItem; the screen rectangle comes from
        // the two corner docks through the main camera.
        if (m_ItemBase != null && mItemBagControl.BagGuide.GuideItem == m_ItemBase.ItemInfo.m_nType)
        {
            if (mItemBagControl.BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.StorageStartLongPress)
            {
                SetDragState(false);
                Vector3 tlPos = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
                Vector3 brPos = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);

                mItemBagControl.BagGuide.ShowGuideWithLongPrees(m_NewGuideDock, tlPos, brPos, GuideArrowDir.R2L, GameLayer.UI);
            }
            else if (mItemBagControl.BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.MoveItemToBag)
            {
                // In this step, the finger points at the move-to-bag button node instead of the
                // slot, and dragging stays off.
                SetDragState(false);
                Vector3 tlPos = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
                Vector3 brPos = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);

                mItemBagControl.BagGuide.ShowGuideWithFinger(m_GuideNodeBtnToBag, tlPos, brPos, GuideArrowDir.R2L, GameLayer.UI);
            }
        }
    }

    void StopSwing()
    {
        m_SwingAni.Stop();
        // Stopping the swing leaves the slot in its last pose, so position and rotation are reset
        // by hand.
        m_SwingAni.transform.localPosition = Vector3.zero;
        m_SwingAni.transform.localEulerAngles = Vector3.zero;
    }

    void RefreshItemData(CItemBase itemBase)
    {
        UIItembase itembase = new UIItembase(itemBase);

        m_LableValidTime.text = itembase.GetValidTime();
	}

    #endregion

    #region NGUI messages

    void OnClickCancel()
    {
        if (mItemBagControl != null && m_ItemBase != null)
        {
            mItemBagControl.OnCancelArrange(m_ItemBase);
            // The buttons are redrawn as not revocable, so while arranging the move-to-bag button
            // shows again.
            SetArrangeBtn(false, InArrange());
        }
    }

    void OnClickToBag()
    {
        if (mItemBagControl != null && m_ItemBase != null)
        {
            mItemBagControl.MoveItemToBag(m_ItemBase);
        }
    }

    void OnPress(bool isPress)
    {
        // The add button (null entry) never reports a press, but empty capacity slots do.
        if (mItemBagControl != null && m_ItemBase != null)
        {
            mItemBagControl.OnPressItem(isPress);
        }
    }

    void OnClick()
    {
        // Clicks are dropped while arranging and are sent for every slot form, including the add
        // button.
        if (mItemBagControl != null && !InArrange())
        {
            mItemBagControl.OnClickStoreItem(this);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (mItemBagControl != null)
        {
            mItemBagControl.OnDrag();
        }
    }
    #endregion

    # region International

    bool CanRevoke(CItemBase itemBase)
    {
        bool nRet = false;

        // Without an entry or a control, the slot counts as not revocable.
        if (itemBase != null && mItemBagControl != null)
        {
            nRet = mItemBagControl.CanRevoke(itemBase);
        }

        return nRet;
    }

    bool InArrange()
    {
        // Without a control, the slot acts as outside arrange mode.
        if (mItemBagControl != null)
          return mItemBagControl.InArrange;

        return false;
    }

    void SetArrangeBtn(bool canRevoke, bool canArrange)
    {
        if (canArrange)
        {
            m_BtnToItemBag.SetActive(!canRevoke);
            m_BtnCancel.SetActive(canRevoke);
        }
        else
        {
            m_BtnToItemBag.SetActive(false);
            m_BtnCancel.SetActive(false);
        }
    }
    
    void SetDragState(bool state)
    {
        // Toggles every active UIOverlappedContents on this object and its children.
        UIOverlappedContents[] contents = gameObject.GetComponentsInChildren<UIOverlappedContents>();
        for (int i = 0; i < contents.Length; i++)
        {
            contents[i].enabled = state;
        }
    }
    #endregion
}
