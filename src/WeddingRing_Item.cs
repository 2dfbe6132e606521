/*
 * Displays one wedding-ring entry in a paged grid as a base ring and, when one exists, an advanced
 * ring, and drives the shared WeddingRing_Control when either ring is picked. InitItem and
 * RefreshItem run InitRingItem, which releases the previous icons, sets the lock, receivable,
 * received and equipped badges, then the name, the advanced area, the async icon loads and the
 * title preview. OnClickNormalBtn and OnClickLevelUpBtn move the one selection sprite, store the
 * chosen ring and its info on the controller, set the controller's action button and spawn a tips
 * popup the controller keeps. Loader callbacks fill in the textures later, and ClearItemData
 * releases textures and the title and forgets the entry.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Couple;

public partial class WeddingRing_Item : OverlappedItemBase
{
    [SerializeField]
    private UILabel m_NameLbl = null;
    [SerializeField]
    private UITexture m_NormalLevelIcon = null;
    [SerializeField]
    private Texture m_DefaultTexture = null;
    [SerializeField]
    private UITexture m_LevelUpIcon = null;
    [SerializeField]
    private GameObject m_NormalRingObj = null;
    [SerializeField]
    private GameObject m_LevelUpRingObj = null;
    [SerializeField]
    private GameObject m_NormalLogo = null;
    [SerializeField]
    private GameObject m_LevelUpLogo = null;
    [SerializeField]
    private GameObject m_NormalEquiped = null;
    [SerializeField]
    private GameObject m_LevelUpEquiped = null;
    [SerializeField]
    private GameObject m_LightSprite = null;
    [SerializeField]
    private GameObject m_ArrowSprite = null;
    [SerializeField]
    private GameObject m_CanReceiveObj = null;
    [SerializeField]
    private GameObject m_HasReceiveObj = null;
    [SerializeField]
    private GameObject m_TitleObj = null;
    [SerializeField]
    private GameObject m_NormalLoading = null;
    [SerializeField]
    private GameObject m_LevelUpLoading = null;
    [SerializeField]
    private UISprite m_SpriteTitle = null;
    [SerializeField]
    private Transform m_TitleParent = null;
    [SerializeField]
    private GameObject m_TipsPrefab = null;
    [SerializeField]
    private UICheckboxExtern m_CheckBoxNormal = null;
    [SerializeField]
    private UICheckboxExtern m_CheckBoxLevelUp = null;
    [SerializeField]
    private GameObject m_SelectedSprite = null;

    /// <summary>
    /// Local position given to the light sprite while an advanced ring is shown; it is reset to
    /// zero when there is none.
    /// </summary>
    [SerializeField]
    private Vector3 m_LightTargetVct = Vector3.zero;
    /// <summary>
    /// Local position of the base ring slot while an advanced ring is shown, so the two slots sit
    /// side by side; with no advanced ring the slot is moved to zero.
    /// </summary>
    [SerializeField]
    private Vector3 m_NormalTargetVct = Vector3.zero;
    /// <summary>
    /// Local scale and position applied to m_SelectedSprite each time it is reparented under the
    /// chosen ring slot.
    /// </summary>
    [SerializeField]
    private Vector3 m_SelectVec3 = Vector3.zero;
    [SerializeField]
    private Vector3 m_SelectPos = Vector3.zero;

    /// <summary>
    /// Set only by SetOverlappedItemCtrl; both selection handlers dereference it without a check,
    /// so it must be assigned before either runs.
    /// </summary>
    private WeddingRing_Control m_RingCtrl = null;
    /// <summary>
    /// InitItem casts the same data to both types with as, so at most one of these is non-null;
    /// when both are set the common ring wins everywhere.
    /// </summary>
    private WeddingCommonRing m_CommonRingInfo = null;
    private WeddingSpecialRing m_SpecialRingInfo = null;
    /// <summary>
    /// Icon keys from the last load, kept so the release calls can pass the same key and callback
    /// that were registered.
    /// </summary>
    private string m_CurNormalTexName = null;
    private string m_LevelUpTexName = null;

    /// <summary>
    /// Resource name and instance of a particle title, both cleared by ReleaseTransformTitle.
    /// </summary>
    private string m_StrTitleRes = string.Empty;
    private GameObject m_TitleGameObj = null;
    private GameObject tmpGO = null;
    /// <summary>
    /// Controller page seen at the previous InitRingItem; a change makes the checkbox radio roots
    /// clear before being set again.
    /// </summary>
    private int m_PrePage = 0;

    /// <summary>
    /// Null when there is no main player; every bag and equipped check is then skipped.
    /// </summary>
    private PlayerItem m_PlayerItem = null;

    public override void InitItem(object data)
    {
        // Data of any other type leaves both infos null, and InitRingItem logs an error and shows
        // the entry with ring ids of 0.
        m_CommonRingInfo = data as WeddingCommonRing;
        m_SpecialRingInfo = data as WeddingSpecialRing;
        PlayerBase player = CommonLogicData.MainPlayer;
        if(player != null)
        {
            m_PlayerItem = player.RoleItem;
        }
        InitRingItem();
    }

    public override void OnCreate()
    {
        base.OnCreate();
    }

    public override void OnHideItem()
    {
    }

    public override void RefreshItem()
    {
        InitRingItem();
    }

    public override void DestroyItem()
    {
    }

    /// <summary>
    /// Only the controller is kept; the grid argument is not stored.
    /// </summary>
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_RingCtrl = ctrl as WeddingRing_Control;
    }

    #region Public Methods
    //初始化所有相关的按钮
    private void InitRingItem()
    {
        // Releasing first stops a reused cell from keeping the previous entry's textures and load
        // callbacks.
        RealseNormalTexture();
        RealseLevelUpTexture();

        // These stay 0 when there is no valid info, which hides the advanced area and skips the
        // title below.
        uint normalRingId = 0;
        uint levelUpRingId = 0;
        bool isLevelUp = false;
        uint titleID = 0;

        // Undo the grayed "received" look from an earlier entry before the state is worked out
        // again.
        if (m_NormalLevelIcon != null && m_HasReceiveObj != null)
        {
            m_NormalLevelIcon.alpha = 1f;
            m_HasReceiveObj.SetActive(false);
        }

        if(m_CommonRingInfo != null && m_CommonRingInfo.m_RingInfoBase != null)
        {
            if(m_CanReceiveObj != null && m_NormalLogo != null && m_HasReceiveObj != null)
            {
                m_CanReceiveObj.SetActive(false);
                m_NormalLogo.SetActive(false);
                // An unmarried player sees only the lock logo on a common ring. For a married
                // player, CanReceive shows the receive marker, CanNotReceive shows the logo, and
                // HasReceive with no such item in the bag shows the received marker over a
                // half-transparent icon.
                if(CoupleData.m_MyCoupleInfo.m_HasMarried)
                {
                    if(m_CommonRingInfo.m_ReceiveState == CommonRingReceiveState.CanReceive)
                    {
                        m_CanReceiveObj.SetActive(true);
                    }
                    else if(m_CommonRingInfo.m_ReceiveState == CommonRingReceiveState.CanNotReceive)
                    {
                        m_NormalLogo.SetActive(true);
                    }
                    else if(m_CommonRingInfo.m_ReceiveState == CommonRingReceiveState.HasReceive)
                    {
                        if(m_PlayerItem != null)
                        {
                            // Look the ring up in the bag by its id; only a missing item counts as
                            // handed out and no longer held.
                            CItemBase item = m_PlayerItem.GetItemByType(m_CommonRingInfo.m_RingInfoBase.RingID);
                            if(item == null)
                            {
                                m_HasReceiveObj.SetActive(true);
                                m_NormalLevelIcon.alpha = 0.5f;
                            }
                        }
                    }
                }
                else
                {
                    m_NormalLogo.SetActive(true);
                }
            }

            normalRingId = m_CommonRingInfo.m_RingInfoBase.RingID;
            levelUpRingId = m_CommonRingInfo.m_RingInfoBase.AdvancedRingID;
            isLevelUp = m_CommonRingInfo.m_IsLevelUP;
            // TitleID is cast to uint, and 0 is read below as "no title".
            titleID = (uint)m_CommonRingInfo.m_RingInfoBase.TitleID;
        }
        else if(m_SpecialRingInfo != null && m_SpecialRingInfo.m_RingInfoBase != null)
        {
            if(m_CanReceiveObj != null && m_NormalLogo != null)
            {
                m_CanReceiveObj.SetActive(false);
                m_NormalLogo.SetActive(false);
                // A special ring shows the lock logo only while Locked, whatever the marriage
                // state.
                if(m_SpecialRingInfo.m_ReceiveState == SpecialRingReceiveState.Locked)
                {
                    m_NormalLogo.SetActive(true);
                }
            }
            normalRingId = m_SpecialRingInfo.m_RingInfoBase.RingID;
            levelUpRingId = m_SpecialRingInfo.m_RingInfoBase.AdvancedRingID;
            isLevelUp = m_SpecialRingInfo.m_IsLevelUP;
            titleID = (uint)m_SpecialRingInfo.m_RingInfoBase.TitleID;
        }
        else
        {
            Debug.LogError("WeddingRing_Item InitRingItem RingInfo can not be null!");
        }

        //是否装备
        UIUtils.SetActive(m_NormalEquiped, false);
        UIUtils.SetActive(m_LevelUpEquiped, false);
        if(m_PlayerItem != null)
        {
            if(normalRingId == m_PlayerItem.CurRingId)
            {
                UIUtils.SetActive(m_NormalEquiped, true);
            }
            if(levelUpRingId == m_PlayerItem.CurRingId)
            {
                UIUtils.SetActive(m_LevelUpEquiped, true);
            }
        }

        SetItemName(normalRingId);
        // LevelUpRingArea runs before the title block because it also switches m_TitleObj; the
        // title decision below then wins.
        LevelUpRingArea(levelUpRingId, isLevelUp);
        LoadIcon(normalRingId, levelUpRingId);

        // With a title the preview turns m_TitleObj on; without one it is hidden even if an
        // advanced ring exists.
        if (titleID != 0)
        {
            PreviewTitleByID(titleID);
        }
        else
        {
            if (m_TitleObj != null)
            {
                m_TitleObj.SetActive(false);
            }
        }

        // Both checkboxes are unchecked at once and grouped under the parent of this item's
        // parent, so the ring slots of all cells act as one radio group.
        if (m_CheckBoxNormal != null && m_CheckBoxLevelUp != null && m_RingCtrl != null)
        {
            // When the controller's page differs from the page at the last init, the roots are
            // cleared first and then assigned again below.
            if(m_PrePage != m_RingCtrl.CurPage)
            {
                m_CheckBoxNormal.radioButtonRoot = null;
                m_CheckBoxLevelUp.radioButtonRoot = null;
            }
            m_PrePage = m_RingCtrl.CurPage;
            m_CheckBoxNormal.CheckedInstantly = false;
            m_CheckBoxLevelUp.CheckedInstantly = false;
            Transform grandPa = base.transform.parent;
            m_CheckBoxNormal.radioButtonRoot = grandPa.transform.parent;
            m_CheckBoxLevelUp.radioButtonRoot = grandPa.transform.parent;
        }
    }

    private void OnClickNormalBtn()
    {
        // The one selection sprite moves under the base ring slot and gets the configured scale
        // and position.
        UIUtils.SetParents(m_SelectedSprite.transform, m_NormalRingObj.transform);
        UIUtils.SetLocalScale(m_SelectedSprite.transform, m_SelectVec3);
        UIUtils.SetLocalPersition(m_SelectedSprite.transform, m_SelectPos);

        uint id = 0;
        // The button state is set before CurrentRingID changes, and the controller ends up holding
        // just one of the two infos.
        if (m_CommonRingInfo != null)
        {
            SetNormalRingState();
            if (m_CommonRingInfo.m_RingInfoBase != null)
            {
                id = m_CommonRingInfo.m_RingInfoBase.RingID;
                // CurrentRingID is left unchanged when the info has no base data, while id stays 0
                // for the name and tips.
                m_RingCtrl.CurrentRingID = id;
            }
            m_RingCtrl.CurrentNormalInfo = m_CommonRingInfo;
            m_RingCtrl.CurSpecailInfo = null;
        }
        else if (m_SpecialRingInfo != null)
        {
            SetNormalSpecialRingState();
            if (m_SpecialRingInfo.m_RingInfoBase != null)
            {
                id = m_SpecialRingInfo.m_RingInfoBase.RingID;
                m_RingCtrl.CurrentRingID = id;
            }
            m_RingCtrl.CurSpecailInfo = m_SpecialRingInfo;
            m_RingCtrl.CurrentNormalInfo = null;
        }
        // The preview button is off for a base ring; OnClickLevelUpBtn turns it on.
        m_RingCtrl.SetPreViewBtnState(false);
        // The previous tips popup is destroyed before ShowTips creates a new one.
        if (m_RingCtrl.TempTips != null)
        {
            GameObject.Destroy(m_RingCtrl.TempTips.gameObject);
        }
        SetItemName(id);
        ShowTips(id, false);
    }

    /// <summary>
    /// Picks the controller's action button for a common base ring. Example: married, HasReceive,
    /// the ring is in the bag and is CurRingId, so SetHasEquipBtn; in the bag but not worn,
    /// SetEquipBtn(true); not in the bag, SetEquipBtn(false). An unmarried player gets the receive
    /// button off.
    /// </summary>
    private void SetNormalRingState()
    {
        if (m_CommonRingInfo != null && m_RingCtrl != null && CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            if (m_CommonRingInfo.m_ReceiveState == CommonRingReceiveState.CanReceive)
            {
                m_RingCtrl.SetReceiveBtnState(true);
            }
            else if(m_CommonRingInfo.m_ReceiveState == CommonRingReceiveState.CanNotReceive)
            {
                m_RingCtrl.SetReceiveBtnState(false);
            }
            else if(m_CommonRingInfo.m_ReceiveState == CommonRingReceiveState.HasReceive)
            {
                if(m_PlayerItem != null)
                {
                    // HasReceive with no player item makes no button call.
                    CItemBase item = m_PlayerItem.GetItemByType(m_CommonRingInfo.m_RingInfoBase.RingID);
                    if(item != null)
                    {
                        if(m_CommonRingInfo.m_RingInfoBase.RingID == m_PlayerItem.CurRingId)
                        {
                            m_RingCtrl.SetHasEquipBtn();
                        }
                        else
                        {
                            m_RingCtrl.SetEquipBtn(true);
                        }
                        
                    }
                    else
                    {
                        m_RingCtrl.SetEquipBtn(false);
                    }
                }
            }
        }
        else
        {
            m_RingCtrl.SetReceiveBtnState(false);
        }
    }

    /// <summary>
    /// For a special ring: Locked shows the mall button. Unlocked and already levelled up disables
    /// equip for the base ring. Otherwise equip or equipped follows whether it is CurRingId. Any
    /// other state makes no call.
    /// </summary>
    private void SetNormalSpecialRingState()
    {
        if (m_SpecialRingInfo != null && m_RingCtrl != null)
        {
            if(m_SpecialRingInfo.m_ReceiveState == SpecialRingReceiveState.Locked)
            {
                m_RingCtrl.SetGoToMallBtn(true);
            }
            else if(m_SpecialRingInfo.m_ReceiveState == SpecialRingReceiveState.Unlocked)
            {
                if(m_SpecialRingInfo.m_IsLevelUP)
                {
                    m_RingCtrl.SetEquipBtn(false);
                }
                else
                {
                    if (m_PlayerItem != null && m_SpecialRingInfo.m_RingInfoBase.RingID == m_PlayerItem.CurRingId)
                    {
                        m_RingCtrl.SetHasEquipBtn();
                    }
                    else
                    {
                        m_RingCtrl.SetEquipBtn(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same flow as OnClickNormalBtn but for the advanced slot: it uses AdvancedRingID, turns on
    /// the preview button and also clears the controller's tips reference and tmpGO.
    /// </summary>
    private void OnClickLevelUpBtn()
    {
        UIUtils.SetParents(m_SelectedSprite.transform, m_LevelUpRingObj.transform);
        UIUtils.SetLocalScale(m_SelectedSprite.transform, m_SelectVec3);
        UIUtils.SetLocalPersition(m_SelectedSprite.transform, m_SelectPos);

        uint id = 0;
        if (m_CommonRingInfo != null)
        {
            SetLevelUpRingState();
            if (m_CommonRingInfo.m_RingInfoBase != null)
            {
                id = m_CommonRingInfo.m_RingInfoBase.AdvancedRingID;
                m_RingCtrl.CurrentRingID = id;
            }
            m_RingCtrl.CurrentNormalInfo = m_CommonRingInfo;
            m_RingCtrl.CurSpecailInfo = null;
        }
        else if (m_SpecialRingInfo != null)
        {
            SetLevelUpSpecialState();
            if (m_SpecialRingInfo.m_RingInfoBase != null)
            {
                id = m_SpecialRingInfo.m_RingInfoBase.AdvancedRingID;
                m_RingCtrl.CurrentRingID = id;
            }
            m_RingCtrl.CurSpecailInfo = m_SpecialRingInfo;
            m_RingCtrl.CurrentNormalInfo = null;
        }
        
        m_RingCtrl.SetPreViewBtnState(true);
        if (m_RingCtrl.TempTips != null)
        {
            GameObject.Destroy(m_RingCtrl.TempTips.gameObject);
            tmpGO = null;
            m_RingCtrl.TempTips = null;
        }
        SetItemName(id);
        ShowTips(id, true);
    }

    /// <summary>
    /// Before levelling up, a common ring's level-up button is enabled only once the base ring has
    /// been received. After it, the button is equip or equipped depending on whether AdvancedRingID
    /// is the worn ring. Unmarried means the level-up button is off.
    /// </summary>
    private void SetLevelUpRingState()
    {
        if (m_CommonRingInfo != null && m_RingCtrl != null && CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            if(!m_CommonRingInfo.m_IsLevelUP)
            {
                if(m_CommonRingInfo.m_ReceiveState == CommonRingReceiveState.HasReceive)
                {
                    m_RingCtrl.SetLevelUpBtn(true);
                }
                else
                {
                    m_RingCtrl.SetLevelUpBtn(false);
                }
            }
            else
            {
                if (m_PlayerItem != null && m_CommonRingInfo.m_RingInfoBase.AdvancedRingID == m_PlayerItem.CurRingId)
                {
                    m_RingCtrl.SetHasEquipBtn();
                }
                else
                {
                    m_RingCtrl.SetEquipBtn(true);
                }
            }
        }
        else
        {
            m_RingCtrl.SetLevelUpBtn(false);
        }
    }

    /// <summary>
    /// Same rules for a special ring, with Unlocked instead of HasReceive as the level-up
    /// condition; marriage is required here too.
    /// </summary>
    private void SetLevelUpSpecialState()
    {
        if (m_SpecialRingInfo != null && m_RingCtrl != null && CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            if(!m_SpecialRingInfo.m_IsLevelUP)
            {
                if(m_SpecialRingInfo.m_ReceiveState == SpecialRingReceiveState.Unlocked)
                {
                    m_RingCtrl.SetLevelUpBtn(true);
                }
                else
                {
                    m_RingCtrl.SetLevelUpBtn(false);
                }
            }
            else
            {
                if (m_PlayerItem != null && m_SpecialRingInfo.m_RingInfoBase.AdvancedRingID == m_PlayerItem.CurRingId)
                {
                    m_RingCtrl.SetHasEquipBtn();
                }
                else
                {
                    m_RingCtrl.SetEquipBtn(true);
                }
            }
        }
        else
        {
            m_RingCtrl.SetLevelUpBtn(false);
        }
    }

    /// <summary>
    /// Creates a tips popup from the prefab, stores it on the controller as TempTips, fills it and
    /// shows it with the controller's blocking layer on.
    /// </summary>
    private void ShowTips(uint ringId, bool isLevelUp)
    {
        if (m_TipsPrefab != null && m_RingCtrl != null)
        {
            // Created at the prefab's world pose, then reparented under the chosen slot with scale
            // 1 and local z of -20.
            tmpGO = GameObject.Instantiate(m_TipsPrefab, m_TipsPrefab.transform.position, m_TipsPrefab.transform.rotation) as GameObject;
            GlobalFunc.SetFont(tmpGO);
            m_RingCtrl.TempTips = tmpGO.GetComponent<ItemTips_ViewCtrl>();
            if (isLevelUp)
            {
                UIUtils.SetParents(tmpGO.transform, m_LevelUpRingObj.transform);
            }
            else
            {
                UIUtils.SetParents(tmpGO.transform, m_NormalRingObj.transform);
            }
            UIUtils.SetLocalScale(tmpGO.transform, 1f);
            UIUtils.SetLocalPersition(tmpGO.transform, new Vector3(0f, 0f, -20f));
            // Example: CurIndex 0, 4 or 8 gives true and right-side tips; 1, 2 or 3 gives false
            // and left-side tips.
            bool isRight = CurIndex % 4 == 0 ? true : false;
            RefrshItemTips(ringId, m_RingCtrl.TempTips, isRight);
            m_RingCtrl.TempTips.ShowTips();
            m_RingCtrl.ShowTipsBlocking(true);
        }
    }

    /// <summary>
    /// The text is the item's intro from the item table; an unknown ring id passes null text to the
    /// popup.
    /// </summary>
    private void RefrshItemTips(uint ringId, ItemTips_ViewCtrl tempCtrl, bool isRight)
    {
        string tipsDes = null;
        CItemInfo item = ItemDataMgr.GetByID(ringId);
        if (item != null)
        {
            tipsDes = item.m_strIntro;
        }
        if (tempCtrl != null)
        {
            if (isRight)
            {
                tempCtrl.SetRightTips(tipsDes);
            }
            else
            {
                tempCtrl.SetLeftTips(tipsDes);
            }
        }
        else
        {
            Debug.LogError("WeddingRing_Item RefrshItemTips,tempCtrl can not be null.");
        }
    }

    /// <summary>
    /// An unknown id leaves the label with its previous text.
    /// </summary>
    private void SetItemName(uint itemID)
    {
        CItemInfo item = ItemDataMgr.GetByID(itemID);
        if (item != null)
        {
            m_NameLbl.text = item.m_strName;
        }
    }
   
    //设置升级戒指区域是否显示
    private void LevelUpRingArea(uint advanceRingID, bool isLevelUp)
    {
        // A non-zero advanced id shows the advanced slot, arrow and title object at the configured
        // positions. The level-up logo shows only while the ring is not yet levelled up. With 0
        // all three are hidden and both slots move to zero.
        if (advanceRingID != 0)
        {
            SetObjectsActive(true);
            UIUtils.SetLocalPersition(m_LightSprite.transform, m_LightTargetVct);
            UIUtils.SetLocalPersition(m_NormalRingObj.transform, m_NormalTargetVct);
            if (m_LevelUpLogo != null)
            {
                m_LevelUpLogo.SetActive(!isLevelUp);
            }
        }
        else
        {
            SetObjectsActive(false);
            UIUtils.SetLocalPersition(m_LightSprite.transform, Vector3.zero);
            UIUtils.SetLocalPersition(m_NormalRingObj.transform, Vector3.zero);
        }
    }

    //加载戒指icon
    private void LoadIcon(uint ringID, uint ringAdvanceID)
    {
        // The two loads are independent; each turns on its slot's loading indicator and records
        // its key before the request, and the matching callback turns the indicator off.
        CItemInfo item = ItemDataMgr.GetByID(ringID);
        if (item != null)
        {
            EnableNormalLoadingTex(true);
            m_CurNormalTexName = item.m_strIcon;
            IconLoader.LoadTextureAsync(item.m_strIcon, LoadNormalIconFinish);
        }
        item = ItemDataMgr.GetByID(ringAdvanceID);
        if (item != null)
        {
            EnableLevelUpLoadingTex(true);
            m_LevelUpTexName = item.m_strIcon;
            IconLoader.LoadTextureAsync(item.m_strIcon, LoadLevelUpIconFinish);
        }
    }

    //释放纹理
    private void RealseNormalTexture()
    {
        // The key and callback match the LoadTextureAsync call, and the key is nulled so a second
        // release does nothing.
        if (!string.IsNullOrEmpty(m_CurNormalTexName))
        {
            IconLoader.ReleaseTexture(m_CurNormalTexName, LoadNormalIconFinish);
            m_CurNormalTexName = null;
        }
    }

    private void RealseLevelUpTexture()
    {
        if (!string.IsNullOrEmpty(m_LevelUpTexName))
        {
            IconLoader.ReleaseTexture(m_LevelUpTexName, LoadLevelUpIconFinish);
            m_LevelUpTexName = null;
        }
    }

    private void EnableNormalLoadingTex(bool isEnable)
    {
        if (m_NormalLoading != null)
        {
            m_NormalLoading.SetActive(isEnable);
        }
    }

    private void EnableLevelUpLoadingTex(bool isEnable)
    {
        if (m_LevelUpLoading != null)
        {
            m_LevelUpLoading.SetActive(isEnable);
        }
    }
    #endregion

    #region Call Back
    //加载完成回调
    private void LoadNormalIconFinish(string strKey)
    {
        // A null texture from the loader shows m_DefaultTexture; a real one also sets the icon
        // scale from the texture. The loading indicator is hidden in either case.
        Texture text = IconLoader.GetTexture(strKey);
        if(m_NormalLevelIcon != null)
        {
            if (text != null)
            {
                m_NormalLevelIcon.mainTexture = text;
                //根据纹理设置icon缩放
                Vector3 targetScale = CommonFunc.GetTextureScale(text);
                m_NormalLevelIcon.cachedTransform.localScale = targetScale;
            }
            else
            {
                m_NormalLevelIcon.mainTexture = m_DefaultTexture;
            }
        }
        else
        {
            Debug.LogError("WeddingRing_Item LoadIconFinish m_NormalLevelIcon can not be null!");
        }
        EnableNormalLoadingTex(false);
    }

    /// <summary>
    /// Assigns m_DefaultTexture to texObj when it is non-null; targetText is not read.
    /// </summary>
    private void SetDefaultTexture(Texture targetText, UITexture texObj)
    {
        if (texObj != null)
        {
            texObj.mainTexture = m_DefaultTexture;
        }
    }

    private void LoadLevelUpIconFinish(string strKey)
    {
        // Mirror of LoadNormalIconFinish for the advanced slot and its own loading indicator.
        Texture text = IconLoader.GetTexture(strKey);
        if (m_LevelUpIcon != null)
        {
            if(text != null)
            {
                m_LevelUpIcon.mainTexture = text;
                //根据纹理设置icon缩放
                Vector3 targetScale = CommonFunc.GetTextureScale(text);
                m_LevelUpIcon.cachedTransform.localScale = targetScale;
            }
            else
            {
                m_LevelUpIcon.mainTexture = m_DefaultTexture;
            }
        }
        else
        {
            Debug.LogError("WeddingRing_Item LoadIconFinish m_NormalLevelIcon can not be null!");
        }
        EnableLevelUpLoadingTex(false);
    }
    #endregion

    #region Title
    /// <summary>
    /// Toggles the parts that exist only with an advanced ring; each is null-checked.
    /// </summary>
    private void SetObjectsActive(bool isActive)
    {
        if (m_LevelUpRingObj != null)
        {
            m_LevelUpRingObj.SetActive(isActive);
        }
        if(m_ArrowSprite != null)
        {
            m_ArrowSprite.SetActive(isActive);
        }
        if(m_TitleObj != null)
        {
            m_TitleObj.SetActive(isActive);
        }
    }

    //加载像框
    private void LoadTransformTitle(string assetName)
    {
        // The name is saved before the async request so ReleaseTransformTitle can release it with
        // the same callback.
        m_StrTitleRes = assetName;
        EffectLoader.LoadEffectAsync(assetName, OnLoadTransformTitle);
    }

    //加载像框回调
    private void OnLoadTransformTitle(string assetName)
    {
        // The instance is parented under m_TitleParent with unit scale, local z of -1 and the
        // source's rotation, and is put on the UI layer.
        GameObject go = EffectLoader.GetEffectSource(assetName);
        if (go != null)
        {
            m_TitleGameObj = GameObject.Instantiate(go) as GameObject;
            m_TitleGameObj.transform.parent = m_TitleParent;
            m_TitleGameObj.transform.localScale = Vector3.one;
            m_TitleGameObj.transform.localPosition = new Vector3(0, 0, -1);
            m_TitleGameObj.transform.localRotation = go.transform.localRotation;
            CommonFunc.SetLayer(m_TitleGameObj, GameLayer.UI, true, GameLayer.NONE);
        }
    }

    //释放像框
    private void ReleaseTransformTitle()
    {
        // The instance is destroyed at once, the load callback is released and the atlas sprite
        // hidden, so the next preview starts with no title shown.
        if (m_TitleGameObj != null)
        {
            GameObject.DestroyImmediate(m_TitleGameObj);
        }
        if (!string.IsNullOrEmpty(m_StrTitleRes))
        {
            EffectLoader.ReleaseEffect(m_StrTitleRes, OnLoadTransformTitle);
        }
        m_SpriteTitle.gameObject.SetActive(false);
        m_TitleGameObj = null;
        m_StrTitleRes = string.Empty;
    }

    /// <summary>
    /// Shows the title the ring gives: an atlas title as the sprite, a particle title loaded into
    /// the title parent, as the title screen previews them.
    /// </summary>
    private void PreviewTitleByID(uint titleID)
    {
        // The previous title goes first; an unknown title id then returns with m_TitleObj left as
        // LevelUpRingArea set it.
        ReleaseTransformTitle();
        PrideLor.Client.Data.Title.CTitleInfo info = TitleDataMgr.GetTitleInfoByID(titleID);
        if (info == null)
        {
            return;
        }
        if (m_TitleObj != null)
        {
            m_TitleObj.SetActive(true);
        }
        // Atlas titles only set the sprite name, and particle titles load asynchronously through
        // LoadTransformTitle. Other source types keep m_TitleObj active with nothing in it.
        if (info.m_UIIconName.GetFlagType == PrideLor.Client.Data.Title.TitleResFrom.FromAtlas)
        {
            m_SpriteTitle.gameObject.SetActive(true);
            m_SpriteTitle.spriteName = info.m_UIIconName.m_strName;
        }
        else if (info.m_UIIconName.GetFlagType == PrideLor.Client.Data.Title.TitleResFrom.FormParticle)
        {
            LoadTransformTitle(info.m_UIIconName.m_strName);
        }
    }

    /// <summary>
    /// Undoes what InitRingItem set up: textures, title, both infos, checkbox grouping and the
    /// remembered page. The controller and the player's item bag are kept.
    /// </summary>
    public void ClearItemData()
    {
        RealseNormalTexture();
        RealseLevelUpTexture();
        ReleaseTransformTitle();
        m_CommonRingInfo = null;
        m_SpecialRingInfo = null;
        if (m_CheckBoxNormal != null && m_CheckBoxLevelUp != null)
        {
            m_CheckBoxNormal.radioButtonRoot = null;
            m_CheckBoxLevelUp.radioButtonRoot = null;
            m_CheckBoxNormal.CheckedInstantly = false;
            m_CheckBoxLevelUp.CheckedInstantly = false;
        }
        m_PrePage = 0;
    }
    #endregion
}
