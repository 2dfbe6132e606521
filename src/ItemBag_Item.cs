/*
 * Shows one slot of the item bag: the icon, name, valid time, cooldown fill and a set of buttons
 * that change with the controller's arrange mode, fitting state and guide step. InitBagItem binds
 * an item and the ItemBagControl and then runs every refresh step. RefreshItemDetialInfo repeats
 * those steps for the bound item. Update re-reads the name and valid time every 30 seconds and
 * polls the remaining cooldown while one is running. Clicks, presses and drags are forwarded to
 * the ItemBagControl, which owns the arrange, storage and guide logic.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Logic.CoolDownData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;

public class ItemBag_Item : DragpanelItem
{
    [SerializeField]
    GlobUI_GoodsItem m_Item;

    [SerializeField]
    UILabel m_ItemName;

    [SerializeField]
    UILabel m_ValidTime;

    [SerializeField]
    PlayMakerFSM m_ItemFSM;

    [SerializeField]
    GameObject m_buttonDetail;

    [SerializeField]
    GameObject m_buttonRenewal;

    [SerializeField]
    GameObject m_GoCoolDown;

    [SerializeField]
    UISprite m_SpriteCoolDown;
    
    [SerializeField]
    Transform m_NewGuideDock;

    [SerializeField]
    Transform m_NewGuideDockTL;

    [SerializeField]
    Transform m_NewGuideDockBR;

    [SerializeField]
    GameObject m_BtnReplace;

    [SerializeField]
    GameObject m_BtnLevelUp;

    [SerializeField]
    GameObject m_BtnToStore;

    [SerializeField]
    GameObject m_BtnCancel;

    [SerializeField]
    GameObject m_BtnHasEquip;

    [SerializeField]
    GameObject m_BtnHasCollocation;

    [SerializeField]
    GameObject m_BtnDefaultCloth;
    
    [SerializeField]
    GameObject m_Mask;

    [SerializeField]
    GameObject m_SignNew;

    [SerializeField]
    Animation m_SwingAni;

    [SerializeField]
    ArrangeTween m_ArrangeTween;

    [SerializeField]
    Transform m_GuideNodeBtnToStore;

    [SerializeField]
    Transform m_GuideNodeBtn;

    [SerializeField]
    GameObject m_GoItemInfo;

    [SerializeField]
    ItemTips_ViewCtrl m_TipsViewCtrl;

    [SerializeField]
    UIClothEffectSign m_EffectSign;

    [SerializeField]
    BoxCollider m_ItemCollider;

	/// <summary>
	/// Seconds since the last periodic data refresh. It is reset to 0 by InitBagItem and
	/// RefreshItemDetialInfo, and Update reduces it by whole 30-second intervals.
	/// </summary>
	private float	m_fElapseTime;

    private CItemBase m_ItemBase;

    private ItemBagControl mItemBagControl;

    /// <summary>
    /// True only while a positive cooldown is on screen; while it is set, Update queries the
    /// remaining time every frame.
    /// </summary>
    private bool m_bNeedCooldown;

    private int m_CooldownTime;

    /// <summary>
    /// Cooldown tag taken from the item info in RefreshCoolDown; Update uses it to ask CoolDownData
    /// for the remaining time.
    /// </summary>
    private ushort m_nItemCoolDownType;

    /// <summary>
    /// Recomputed only in RefreshItemState while arranging, and only for items that are neither
    /// equipped nor in a collocation; otherwise it keeps its last value.
    /// </summary>
    private bool mCanRevoke;
    
    /// <summary>
    /// Arrange state seen at the last init or refresh; it is compared against the current state to
    /// detect a switch into arrange mode.
    /// </summary>
    private bool mInArrange;

    /// <summary>
    /// 1-based slot within the page, as passed by ItemBag_ItemUnit; it chooses the guide arrow
    /// direction.
    /// </summary>
    private int mGridIndex;

    private bool m_bShowRightTips;

    /// <summary>
    /// Number of whole 30-second intervals found in the elapsed time this frame.
    /// </summary>
    private int mItervalcount;

    public CItemBase BagUnitItem
    {
        get { return m_ItemBase; }
    }

    public bool InCoolDown
    {
        get { return m_bNeedCooldown; }
    }

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);  
    }

    void Update()
    {
        m_fElapseTime += Time.deltaTime;
        // With 65 seconds accumulated the count is 2, so 60 is subtracted, leaving 5, and the data
        // refreshes once. Keeping the remainder keeps refreshes on a 30-second rhythm.
        mItervalcount = (int)(m_fElapseTime / 30.0f);
        if (mItervalcount > 0 && m_ItemBase != null)
        {
            int timeCost = 30 * mItervalcount;
            m_fElapseTime -= timeCost;
            RefreshItemData(m_ItemBase);
        }

        // The fill is updated each frame from the live remaining time; SetCoolDownSprite closes
        // the overlay once that time is no longer positive.
        if (m_bNeedCooldown)
        {
            m_CooldownTime = CoolDownData.GetCoolDownTime(m_nItemCoolDownType);
            SetCoolDownSprite(m_CooldownTime);
        }
    }

    void OnClickDetail()
    {
        m_TipsViewCtrl.ShowTips();
    }

    void OnClickHideTips()
    {
        m_TipsViewCtrl.HideTips();
    }


    /// <summary>
    /// Asks for confirmation, showing the item's intro and the renewal tip; only the yes callback
    /// adds the item to the cart.
    /// </summary>
    void OnClickRenewal()
    {
        if (m_ItemBase != null)
        {
            TipsBoxMgr.ShowYesNoTipsBox(m_ItemBase.ItemInfo.m_strIntro, SystemTips.GetTipsContent("All_Renewal"),
                new CallBKNoData(AddMeToCart), null);
        }
    }

    void AddMeToCart()
    {
        // Sends a one-element list holding this item's type to the cart, marked as coming from the
        // item bag.
        CartControl.CallMallCart(CartControl.CartType.ItemBag, new List<uint>() { BagUnitItem.ItemInfo.m_nType });
    }

    /// <summary>
    /// Binds this slot to an item. index is the 1-based slot and showRightTips picks the side for
    /// tips. A null item is logged and ignored, and the previous binding stays in place.
    /// </summary>
    public void InitBagItem(CItemBase itemBase,ItemBagControl control,int index,bool showRightTips)
    {
        if (itemBase == null)
        {
            Debug.Log("Init Bag Item Error: itemBase is null");
            return;
        }

        mGridIndex = index;
        //Cancel current arrange animation
        m_ArrangeTween.Stop();
        // The tween is stopped and the current arrange state recorded, so that a later
        // RefreshItemDetialInfo plays the tween only on a real switch into arrange mode.
        mInArrange = InArrange();
        m_ItemBase = itemBase;

        mItemBagControl = control;

		// The shared goods icon is set up from the item type alone.
		m_Item.InitGlobItem(itemBase.ItemInfo.m_nType);

        RefreshItemData(itemBase);
        RefreshItemState(itemBase);
        RefreshClothEffect(itemBase);

        m_bShowRightTips = showRightTips;
        RefrshItemTips();

        m_GoItemInfo.SetActive(true);

		// Restarting the timer makes the next periodic refresh come 30 seconds after binding.
		m_fElapseTime = 0;

        RefreshCoolDown();

    }
    

    /// <summary>
    /// Repeats InitBagItem's refresh steps for the already bound item; it does nothing before the
    /// first successful init.
    /// </summary>
    public void RefreshItemDetialInfo()
    {
        if (m_ItemBase != null)
        {
            RefreshItemData(m_ItemBase);
            RefreshItemState(m_ItemBase);
            RefreshClothEffect(m_ItemBase);

            RefrshItemTips();

            m_fElapseTime = 0;

            RefreshCoolDown();

            bool inArr = InArrange();
            // The arrange tween plays only on a change from not arranging to arranging. It does
            // not play while already arranging or when leaving arrange mode.
            if (mInArrange != inArr && inArr)
            {
                m_ArrangeTween.Play();
            }
            mInArrange = inArr;
        }
    }

    void RefreshItemData(CItemBase itemBase)
    {
        if (itemBase == null)
        {
            Debug.Log("Refresh Item Data Error: itemBase is null");
            return;
        }

        // UIItembase wraps the item to supply the display name and the valid-time text.
        UIItembase uiItembase = new UIItembase(itemBase);

        m_ItemName.text = uiItembase.GetItemName();
		m_ValidTime.text = uiItembase.GetValidTime();
        // The name label is then overwritten with m_strName from the item info, so that is the
        // text that stays.
        m_ItemName.text = itemBase.ItemInfo.m_strName;
    }

    /// <summary>
    /// Stops the swing animation and sets the animated transform's local position and rotation back
    /// to zero.
    /// </summary>
    void StopSwing()
    {
        m_SwingAni.Stop();
        m_SwingAni.transform.localPosition = Vector3.zero;
        m_SwingAni.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Works out which buttons, marks and FSM event apply, from the item, the controller's arrange
    /// flag, the fitting model and the guide data. showReplace and showLevelUp stay false within
    /// this method.
    /// </summary>
    void RefreshItemState(CItemBase itemBase)
    {
        bool showReplace = false;
        bool showLevelUp = false;

        bool showCancel = InArrange();

        bool hasEquip = false;

        bool hasCollocation = false;

        bool defaultCloth = false;

        // Dragging is turned back on first; ShowBagGuide later turns it off again for the guided
        // item.
        SetDragState(true);

        StopSwing();

        bool isShowRenewal = false;
        // Renewal is offered when the item type is sold in the mall, except for equipment whose
        // m_nMatune is negative. Otherwise the detail button shows instead.
        MallGood renewalMallGood = MallGoodsData.GetMallGoods(itemBase.ItemInfo.m_nType);

        if(renewalMallGood != null)
        {
            isShowRenewal = true;
            if (itemBase.ItemInfo.IsEquip() && itemBase.m_nMatune < 0)
            {
                isShowRenewal = false;
            }
        }
        
        if (isShowRenewal)
        {
            m_buttonDetail.SetActive(false);
            m_buttonRenewal.SetActive(true);
        }
        else
        {
            m_buttonDetail.SetActive(true);
            m_buttonRenewal.SetActive(false);
        }

        if (showCancel)
        {
            m_SwingAni.Play();
        }

        // For clothing, default clothes never count as equipped or in a collocation. The FSM
        // receives "gouxuan" when the fitting model wears the item outside arrange mode, and
        // "buxuan" otherwise.
        if (itemBase != null && itemBase.IsCloth())
        {
            CEquipItem equip = itemBase as CEquipItem;
            defaultCloth = ItemBagData.IsDefaultCloth(equip);
            hasEquip = ItemBagData.HasEquip(equip) & !defaultCloth;
            hasCollocation = ItemBagData.HasCollocation(itemBase) & !defaultCloth;

            if (mItemBagControl.Fitting.IsOnCloth(equip) && !showCancel)
            {
                m_ItemFSM.SendEvent("gouxuan");
                // When this is the item the new-player guide targets, wearing it sets the try-on
                // flag and finishes step 4 of the Item_Bag guide before the arrow is shown.
                if (NewGuideData.m_NewGuideParam == itemBase.ItemInfo.m_nType)
                {
                    NewGuideData.m_IsTryOnCloth = true;
                    FinishGuideStep(NewGuideStep.Item_Bag, 4);
                    ShowNewGuideArrow();
                }
            }
            else
            {
                m_ItemFSM.SendEvent("buxuan");
                if (NewGuideData.m_NewGuideParam == itemBase.ItemInfo.m_nType)
                {
                    NewGuideData.m_IsTryOnCloth = false;
                    ShowNewGuideArrow();
                }
            }
        }
        else
        {
            m_ItemFSM.SendEvent("buxuan");
            if (NewGuideData.m_NewGuideParam == itemBase.ItemInfo.m_nType)
            {
                ShowNewGuideArrow();
            }
        }

        Vector3 pos = Vector3.zero;
        if (m_BtnReplace != null)
        {
            pos = m_BtnReplace.transform.localPosition;
            // Replace sits at y = -23 and level-up at y = 23; when both are shown, each moves to y
            // = 0.
            pos.y = -23;

            m_BtnReplace.SetActive(showReplace);
            if (showReplace && showLevelUp)
            {
                pos.y = 0;
            }
            m_BtnReplace.transform.localPosition = pos;
        }
        if (m_BtnLevelUp != null)
        {
            pos = m_BtnLevelUp.transform.localPosition;
            pos.y = 23;
            m_BtnLevelUp.SetActive(showLevelUp);
            if (showReplace && showLevelUp)
            {
                pos.y = 0;
            }
            m_BtnLevelUp.transform.localPosition = pos;
        }

        // While arranging, the detail and renewal buttons are hidden. Outside arrange mode the
        // equipped and collocation marks are cleared, so those marks appear only while arranging.
        if (showCancel)
        {
            if (!hasEquip && !hasCollocation)
            {
                mCanRevoke = CanRevoke(itemBase);
            }
            m_buttonDetail.SetActive(false);
            m_buttonRenewal.SetActive(false);
        }
        else
        {
            hasEquip = false;

            hasCollocation = false;
        }

        // Store and cancel buttons are possible only while arranging, and only for items that are
        // not default, equipped or in a collocation. mCanRevoke then chooses between them.
        bool canArrange = showCancel && !defaultCloth && !hasEquip && !hasCollocation;

        SetArrangeBtn(mCanRevoke, canArrange);
        m_BtnHasEquip.SetActive(hasEquip);

        if (m_ItemCollider != null)
        {
            m_ItemCollider.enabled = true;
        }

        EnableCollocation(hasCollocation);

        if (hasEquip || hasCollocation)
        {
            defaultCloth = false;
        }

        // The default-cloth mark needs arrange mode and no equipped or collocation mark; outside
        // arrange mode a default cloth shows no mark.
        m_BtnDefaultCloth.SetActive(defaultCloth && showCancel);

        m_Mask.SetActive(showCancel);

        // Bag guide highlights start only after the new-player guide step is complete.
        if (NewGuideData.m_GuideStepComplete)
        {
            ShowBagGuide();
        }
        if (m_SignNew != null)
        {
            // The controller decides whether the item counts as new.
            bool isNew = mItemBagControl.CheckNew(itemBase);
            m_SignNew.SetActive(isNew);
        }

    }

    /// <summary>
    /// Reacts only when the bag guide's GuideItem equals this item's type and the step is
    /// long-press, move-to-storage or cancel-move. Each of these steps turns dragging off. The
    /// first two show a long-press or finger guide framed by the TL/BR docks, converted to screen
    /// points with the main camera; the last shows an arrow at the store button.
    /// </summary>
    void ShowBagGuide()
    {
        if (m_ItemBase != null)
        {
            ItemBagGuide.ItemBagGuideStep guideStep = mItemBagControl.BagGuide.mCurStep;
            if (guideStep == ItemBagGuide.ItemBagGuideStep.BagStartLongPress ||
            guideStep == ItemBagGuide.ItemBagGuideStep.MoveItemToStorage ||
            guideStep == ItemBagGuide.ItemBagGuideStep.CancelMove)
            {
                if (mItemBagControl.BagGuide.GuideItem == m_ItemBase.ItemInfo.m_nType)
                {
                    if (guideStep == ItemBagGuide.ItemBagGuideStep.BagStartLongPress)
                    {
                        SetDragState(false);
                        Vector3 tl = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
                        Vector3 br = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);
                        mItemBagControl.BagGuide.ShowGuideWithLongPrees(m_GuideNodeBtn, tl, br, GetBagGuideArrowDir(), GameLayer.UI);
                    }
                    else if (guideStep == ItemBagGuide.ItemBagGuideStep.MoveItemToStorage)
                    {
                        SetDragState(false);
                        Vector3 tl = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
                        Vector3 br = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);
                        mItemBagControl.BagGuide.ShowGuideWithFinger(m_GuideNodeBtnToStore, tl, br, GetBagGuideArrowDir(), GameLayer.UI);
                    }
                    else if (guideStep == ItemBagGuide.ItemBagGuideStep.CancelMove)
                    {
                        SetDragState(false);
                        mItemBagControl.BagGuide.ShowGuideWithArrow(m_GuideNodeBtnToStore, GetBagGuideArrowDir(), GameLayer.UI);
                    }
                }
            }
        }
    }

    void SetDragState(bool state)
    {
        // GetComponentsInChildren without arguments finds only active components, including any on
        // this object itself.
        UIOverlappedContents[] overs = this.gameObject.GetComponentsInChildren<UIOverlappedContents>();
        for (int i = 0; i < overs.Length; i++)
        {
            overs[i].enabled = state;
        }
    }

    /// <summary>
    /// The overlay shows only when IsExpandable is true and the remaining time for the item's
    /// cooldown tag is positive. Every other case hides it and stops the polling in Update.
    /// </summary>
    void RefreshCoolDown()
    {
        if (m_ItemBase != null && m_ItemBase.ItemInfo != null)
        {
            m_nItemCoolDownType = m_ItemBase.m_ItemInfo.m_nCoolDownTag;
            bool bCanUse = m_ItemBase.IsExpandable();
            if (bCanUse)
            {
                m_CooldownTime = CoolDownData.GetCoolDownTime(m_ItemBase.m_ItemInfo.m_nCoolDownTag);
                if (m_CooldownTime > 0)
                {
                    SetCoolDownSprite(m_CooldownTime);
                    m_GoCoolDown.SetActive(true);
                    m_bNeedCooldown = true;
                }
                else
                {
                    CloseCoolDown();
                }
            }
            else
            {
                CloseCoolDown();
            }
        }
        else
        {
            CloseCoolDown();
        }
    }

    void CloseCoolDown()
    {
        m_GoCoolDown.SetActive(false);
        m_bNeedCooldown = false;
    }

    void SetCoolDownSprite(float time)
    {
        if (m_ItemBase != null && m_ItemBase.ItemInfo != null)
        {
            if (time > 0)
            {
                // The fill is the remaining fraction cut to two decimals. For example, 45 left of
                // 60 gives 0.75, and 20 left of 30 gives 0.666…, which becomes 66 and then 0.66.
                float rate = time / m_ItemBase.ItemInfo.m_nCooldownTime;
                rate = (int)(rate * 100);
                rate *= 0.01f;
                m_SpriteCoolDown.fillAmount = rate;
            }
            else
            {
                CloseCoolDown();
            }
        }
    }

    public void ShowCoolDownTips()
    {
        string sTipsContent = null;
        // The wish card gets its own tip text. Both tips receive an empty first argument and the
        // formatted remaining time as the second.
        if (ChildData.WishCardID == m_ItemBase.ItemType)
        {
            sTipsContent = SystemTips.GetTipsContent("ItemBag_ChildTips", new string[] { string.Empty, GetCdTime(m_CooldownTime) });
        }
        else
        {
            sTipsContent = SystemTips.GetTipsContent("ItemBag_InCoolDown", new string[] { string.Empty, GetCdTime(m_CooldownTime) });
        }
        TipsBoxMgr.ShowOKTipsBox(sTipsContent, null);
    }

    /// <summary>
    /// Uses the Hour, Minute and Second of a GameTime built from the value, with two digits each;
    /// the hour part appears only when Hour is above 0. A value of 0 or less returns an empty
    /// string.
    /// </summary>
    string GetCdTime(float times)
    {
        string sCdTime = string.Empty;
        if (times > 0)
        {
            GameTime gtCdTime = new GameTime(times);
            if (gtCdTime.Hour > 0)
            {
                sCdTime = gtCdTime.Hour.ToString("D2") + ":" + gtCdTime.Minute.ToString("D2") + ":" + gtCdTime.Second.ToString("D2");
            }
            else
            {
                sCdTime = gtCdTime.Minute.ToString("D2") + ":" + gtCdTime.Second.ToString("D2");
            }
            
        }
        return sCdTime;
    }

    void ShowNewGuideArrow()
    {
        if (mItemBagControl != null)
        {
            // The guide dock rectangle is set only during step 4 of the Item_Bag guide; the arrow
            // is requested in every case.
            if (NewGuideData.m_NewGuideStep == NewGuideStep.Item_Bag && NewGuideData.m_CurrentStep == 4)
            {

                mItemBagControl.SetGuideDock(m_NewGuideDock, m_NewGuideDockBR, m_NewGuideDockTL,4);
            }
            mItemBagControl.ShowNewGuideArrow();
        }
    }

    void FinishGuideStep(NewGuideStep guideStep,byte step)
    {
        if (mItemBagControl != null)
        {
            mItemBagControl.FinishGuideStep(guideStep, step);
        }
    }

    void RefreshClothEffect(CItemBase itemBase)
    {
        if(m_EffectSign != null)
        {
            m_EffectSign.Show(itemBase);
        }
    }

    void OnClickReplace()
    {
        ToClothEffect(ClothEffectUIParam.Zone.Replace);
    }

    void OnClickLevelUp()
    {
        ToClothEffect(ClothEffectUIParam.Zone.LevelUp);
    }

    /// <summary>
    /// Opens the cloth effect UI at the given zone for this item type, passing the bag's UI id as
    /// both the parent and the return target.
    /// </summary>
    void ToClothEffect(ClothEffectUIParam.Zone zone)
    {
        if (m_ItemBase != null && mItemBagControl != null)
        {
            ClothEffectUIParam param = new ClothEffectUIParam();
            param.m_Zone = zone;
            param.m_itemType = m_ItemBase.ItemInfo.m_nType;
            UIMgr.ShowUISync(UIFlag.ui_clotheffect,mItemBagControl.UIID,param, mItemBagControl.UIID);
        }

    }

    void OnClickCancel()
    {
        if (mItemBagControl != null && m_ItemBase != null)
        {
            mItemBagControl.OnCancelArrange(m_ItemBase);
            // After the controller cancels, the store button shows again if the bag is still
            // arranging.
            SetArrangeBtn(false, InArrange());
        }
    }

    void OnClickToStore()
    {
        if (mItemBagControl != null && m_ItemBase != null)
        {
            mItemBagControl.MoveItemToStorage(m_ItemBase, m_Item.m_IconSprite.cachedTransform);
        }
    }

    void OnClickItem()
    {
        // Clicks are ignored while arranging and during the long-press guide step.
        if (mItemBagControl != null && !InArrange() && mItemBagControl.BagGuide.mCurStep != ItemBagGuide.ItemBagGuideStep.BagStartLongPress)
        {
            mItemBagControl.OnClickItem(this);
        }

    }

    void OnPress(bool pressed)
    {
        // Presses are ignored until the new-player guide step is complete.
        if (!NewGuideData.m_GuideStepComplete)
        {
            return;
        }

        if (mItemBagControl != null)
        {
            mItemBagControl.OnPressItem(pressed);
        }

    }

    void OnDrag(Vector2 delta)
    {
        if (mItemBagControl != null)
        {
            mItemBagControl.OnDrag();
        }
    }

    bool InArrange()
    {
        bool isArrange = false;
        if (mItemBagControl != null)
        {
            isArrange = mItemBagControl.InArrange;
        }
        return isArrange;
    }

    bool CanRevoke(CItemBase itemBase)
    {
        bool bCanUse = false;

        if (itemBase != null && mItemBagControl != null)
        {
            bCanUse = mItemBagControl.CanRevoke(itemBase);
        }

        return bCanUse;
    }

    /// <summary>
    /// canRevoke chooses cancel over store; both buttons hide when arranging is not allowed.
    /// </summary>
    void SetArrangeBtn(bool canRevoke, bool canArrange)
    {
        if (canArrange)
        {
            m_BtnToStore.SetActive(!canRevoke);
            m_BtnCancel.SetActive(canRevoke);
        }
        else
        {
            m_BtnToStore.SetActive(false);
            m_BtnCancel.SetActive(false);
        }
    }

    GuideArrowDir GetBagGuideArrowDir()
    {
        GuideArrowDir guideDir = GuideArrowDir.T2B;

        // Slots 1, 2, 4 and 5 use right-to-left, slot 3 uses bottom-to-top, and every other slot
        // uses top-to-bottom.
        if (mGridIndex == 1 || mGridIndex == 2 || mGridIndex == 4 || mGridIndex == 5)
        {
            guideDir = GuideArrowDir.R2L;
        }
        else if (mGridIndex == 3)
        {
            guideDir = GuideArrowDir.B2T;
        }
        return guideDir;
    }

    /// <summary>
    /// The item intro goes to the tips side chosen at init; when there is no item, null is passed.
    /// </summary>
    void RefrshItemTips()
    {
        string sTips = null;
        if (m_ItemBase != null && m_ItemBase.ItemInfo != null)
        {
            sTips = m_ItemBase.ItemInfo.m_strIntro;
        }

        if (m_TipsViewCtrl != null)
        {
            if (m_bShowRightTips)
            {
                m_TipsViewCtrl.SetRightTips(sTips);
            }
            else
            {
                m_TipsViewCtrl.SetLeftTips(sTips);
            }
        }
        else
        {
            Debug.LogError("ItemBag_Item RefrshItemTips,m_TipsViewCtrl can not be null.");
        }
    }

    void EnableCollocation(bool isEnable)
    {
        if (m_BtnHasCollocation != null)
        {
            m_BtnHasCollocation.SetActive(isEnable);
        }
        else
        {
            Debug.LogError("ItemBag_Item EnableCollocation, m_BtnHasCollocation can no be null.");
        }
    }
}
