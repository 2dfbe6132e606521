/*
 * Grid cell for one pose action. It shows the pose's icon, lock state, unlock hint and new badge,
 * and handles clicks. SetOverlappedItemCtrl takes the grid and the click handler from a
 * SingleActionList. InitItem(data) stores the PoseInfo, then the parameterless InitItem paints the
 * cell and starts an async icon load, whose texture DestroyItem releases. Clicking an unlocked
 * pose passes it to the handler and clears its new mark. Clicking a locked pose explains its
 * unlock rule or, for item unlocks, offers to spend the items or open the mall cart.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Logic.Tips;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;

public class SingleActionItem : OverlappedItemBase
{
    #region 序列化
    [SerializeField]
    UILabel m_LblNum;
    [SerializeField]
    GameObject m_Lock;

    [SerializeField]
    UIOverlappedContents m_OverlappedContent;

    [SerializeField]
    UITexture m_TexIcon;
    [SerializeField]
    Texture2D m_TexDefault;
    [SerializeField]
    GameObject m_GoLoading;

    [SerializeField]
    Color m_UnLockedColor = Color.white;
    [SerializeField]
    Color m_LockedColor = Color.white;
    /// <summary>
    /// One entry per unlock type; ShowUnlock activates only the entry whose type matches.
    /// </summary>
    [SerializeField]
    PoseUnlockGo[] m_UnlockSpriteArr;
    [SerializeField]
    GameObject m_GoNew;
    #endregion

    /// <summary>
    /// Receives clicks on unlocked poses. It stays null when the control object is not a
    /// SingleActionList, and then those clicks do nothing.
    /// </summary>
    ISingleActionHandler m_Handler;

    PoseInfo m_PoseInfo = null;

    PoseUnLockInfoBase m_PoseUnlockInfo = null;

    /// <summary>
    /// Name of the icon being loaded, kept so FreeResourcesByItem can release the same texture with
    /// the same callback.
    /// </summary>
    string m_TexName;

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        GlobalFunc.SetFont(gameObject);

        SingleActionList list = ctrl as SingleActionList;
        if (list != null)
        {
            m_OverlappedContent.Grid = list.Grid;
            m_Handler = list.SingleActionHandler;
        }
        else
        {
            Debug.LogError("SingleActionItem.SetOverlappedItemCtrl list can not be null");
        }
    }
    /// <summary>
    /// 瞬时性
    /// </summary>
    /// <param name="data"></param>
    public override void InitItem(object data)
    {
        // Data of any other type is ignored, and the pose shown before stays in place.
        PoseInfo info = data as PoseInfo;
        if(info != null)
        {
            m_PoseInfo = info;
            m_PoseUnlockInfo = info.UnlockInfo;
            InitItem();
        }
    }

    /// <summary>
    /// 瞬时性
    /// </summary>
    public override void RefreshItem()
    {
        InitItem();
    }

    /// <summary>
    /// 瞬时性，释放资源
    /// </summary>
    public override void DestroyItem()
    {
        FreeResourcesByItem();
    }

    /// <summary>
    /// 瞬时性
    /// </summary>
    void InitItem()
    {
        if(m_PoseInfo != null)
        {
            // Locked poses get the locked tint, the lock object, the Count label and the unlock
            // hint; unlocked ones get the unlocked tint and no lock object.
            bool isUnlock = PoseData.IsUnlockPos(m_PoseInfo);
            if (m_Lock != null)
            {
                m_Lock.SetActive(!isUnlock);
            }

            if (m_TexIcon != null)
            {
                m_TexIcon.color = isUnlock ? m_UnLockedColor : m_LockedColor;
            }

            if (!isUnlock)
            {
                if (m_LblNum != null)
                {
                    m_LblNum.text = m_PoseInfo.Count.ToString();
                }
                ShowUnlock(m_PoseInfo.UnlockType);
            }

            m_TexName = m_PoseInfo.StrIcon;

            // LoadIconFinish later applies the loaded texture, or the default one, and hides the
            // loading object.
            IconLoader.LoadTextureAsync(m_TexName, LoadIconFinish);

            RefreshNew(PoseData.IsNew(m_PoseInfo.PoseId));
        }
    }

    /// <summary>
    /// 瞬时性，释放资源，隐藏显示
    /// </summary>
    void FreeResourcesByItem()
    {
        // The icon is reset before the release so the cell does not keep showing the released
        // texture, and the load callback is passed with the release.
        SetIcon(m_TexDefault);
        if (!string.IsNullOrEmpty(m_TexName)) 
        {
            IconLoader.ReleaseTexture(m_TexName, LoadIconFinish);
        }
        m_TexName = null;

        EnableLoadingTexture(false);
    }

    #region 图片相关
    /// <summary>
    /// 瞬时性
    /// </summary>
    /// <param name="name"></param>
    void LoadIconFinish(string name)
    {
        // Falls back to the default texture when the loader returns nothing for that name.
        Texture spriteName = IconLoader.GetTexture(name);
        if(spriteName != null)
        {
            SetIcon(spriteName);
        }
        else
        {
            SetIcon(m_TexDefault);
        }
        

        EnableLoadingTexture(false);
    }

    /// <summary>
    /// 瞬时性
    /// </summary>
    /// <param name="isEnable"></param>
    void EnableLoadingTexture(bool isEnable)
    {
        if (m_GoLoading != null)
        {
            m_GoLoading.SetActive(isEnable);
        }
    }

    /// <summary>
    /// 瞬时性
    /// </summary>
    /// <param name="spName"></param>
    void SetIcon(Texture spName)
    {
        if (m_TexIcon != null)
        {
            m_TexIcon.mainTexture = spName;
        }
    }
    #endregion

    void ShowUnlock(PoseUnlockType type)
    {
        if(m_UnlockSpriteArr != null)
        {
            PoseUnlockGo go = null;
            for (int i = 0; i < m_UnlockSpriteArr.Length; i++ )
            {
                go = m_UnlockSpriteArr[i];
                if(go != null)
                {
                    go.Show(type);
                }
            }
        }
    }

    void RefreshNew(bool isShow)
    {
        if(m_GoNew != null)
        {
            m_GoNew.SetActive(isShow);
        }
    }

    #region 逻辑
    void OnActionClickEvent()
    {
        if (m_PoseInfo != null)
        {
            // Only unlocked poses reach the handler. Without a handler the click does nothing and
            // the new mark stays.
            if (PoseData.IsUnlockPos(m_PoseInfo))
            {
                if (m_Handler != null)
                {
                    m_Handler.OnPoseSingleAction(m_PoseInfo);
                    PoseData.RemoveFromNewList(m_PoseInfo.PoseId);
                    RefreshNew(false);
                }
            }
            else
            {
                //点击锁定的
                HandleLockPose();
            }
        }
    }

    void HandleLockPose()
    {
        if(m_PoseUnlockInfo != null)
        {
            PoseUnlockType type = m_PoseUnlockInfo.UnlockType;
            // Only star-show level and item unlocks react here; other unlock types do nothing.
            switch (type)
            {
                case PoseUnlockType.StarShowLevel:
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pose_Fail_Lock_StarShowLevel"));
                        break;
                    }
                case PoseUnlockType.Item:
                    {
                        HandleItemUnlockPose();
                        break;
                    }
            }
        }
    }

    void HandleItemUnlockPose()
    {
        // Asks only when the unlock info is item-based and has a requirement list.
        PoseUnlockByItem itemUnlock = m_PoseUnlockInfo as PoseUnlockByItem;
        if (itemUnlock != null)
        {
            List<CItemReward> itemList = itemUnlock.RequireItemList;
            if (itemList != null)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Pose_Unlock_Item", new string[] { null, GetItemsTips(itemList) }), 
                    OnConfirmUnlockPoseByItem);
            }
        }
    }

    /// <summary>
    /// Builds one part per item with a known name (its count, the unit word, then the name) and
    /// joins the parts with the configured separator, so two named items give two parts joined
    /// once. Returns null for a null or empty list or when no name resolves.
    /// </summary>
    string GetItemsTips<T>(List<T> itemList) where T : IItemBriefInfo
    {
        if (itemList != null && itemList.Count > 0)
        {
            List<string> tipsArr = new List<string>();
            IItemBriefInfo itemBriefInfo = null;
            string strName = null;
            for (int i = 0; i < itemList.Count; i++)
            {
                itemBriefInfo = itemList[i];
                if (itemBriefInfo != null)
                {
                    strName = StaticData.ItemDataMgr.GetItemName(itemBriefInfo.ItemId);
                    if (!string.IsNullOrEmpty(strName))
                    {
                        tipsArr.Add(System.String.Concat(itemBriefInfo.Count, SystemTips.GetTipsContent("ItemBag_Unit"), strName));
                    }
                }
            }

            if (tipsArr.Count > 0)
            {
                return System.String.Join(SystemTips.GetTipsContent("All_DunHao"), tipsArr.ToArray());
            }
        }
        return null;
    }

    /// <summary>
    /// 确认用道具解锁动作
    /// </summary>
    void OnConfirmUnlockPoseByItem()
    {
        PoseUnlockByItem itemUnlock = m_PoseUnlockInfo as PoseUnlockByItem;
        if (itemUnlock != null)
        {
            List<CItemReward> itemList = itemUnlock.RequireItemList;
            if (itemList != null)
            {
                // Sends the unlock when CheckItemCountEnough passes. Otherwise it lists the
                // required item names and offers to buy them through OnConfirmBuyItem.
                if (CommonLogic.CheckItemCountEnough<CItemReward>(itemList))
                {
                    if (m_PoseInfo != null)
                    {
                        PoseData.SendUnlockPose(m_PoseInfo.PoseId);
                    }
                }
                else
                {
                    string itemName = string.Join(SystemTips.GetTipsContent("All_Comma"), StaticData.ItemDataMgr.GetItemsNameList<CItemReward>(itemList));
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Pose_UnlockFail_Item", new string[] { null, itemName }),
                        OnConfirmBuyItem);
                }
            }
        }
    }

    /// <summary>
    /// 确认购买道具
    /// </summary>
    void OnConfirmBuyItem()
    {
        PoseUnlockByItem itemUnlock = m_PoseUnlockInfo as PoseUnlockByItem;
        if (itemUnlock != null)
        {
            // Opens the mall cart with the unlock info's item ID list.
            CartControl.CallMallCart(CartControl.CartType.Item, itemUnlock.ItemIdList);
        }
    }
    #endregion

    /// <summary>
    /// Serializable so the array can be filled in the inspector; each entry pairs an unlock type
    /// with the object shown for it.
    /// </summary>
    [Serializable]
    class PoseUnlockGo
    {
        [SerializeField]
        PoseUnlockType m_Type;
        [SerializeField]
        GameObject m_Go;

        public void Show(PoseUnlockType type)
        {
            if (m_Go != null)
            {
                m_Go.SetActive(type == m_Type);
            }
        }
    }
}
