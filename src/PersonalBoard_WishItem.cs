/*
 * Shows one wished item in a draggable wish list. SetWishItemInfo looks the item up, fills in its
 * name and loads its icon asynchronously, and OnHideItem clears it so the view can be reused for
 * another id. Clicks lead to a buy button, a delete confirmation or a package-download prompt. Buy
 * and delete requests go to the PersonalBoard_WishControl passed in at setup, together with the
 * stored item id.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Tips;

public class PersonalBoard_WishItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelItemName;
    [SerializeField]
    private UITexture m_SpriteIcon;
    [SerializeField]
    private GameObject m_LoadingTexture;

    [SerializeField]
    private Texture2D m_DefaultTexture;

    [SerializeField]
    private PlayMakerFSM m_FsmWishItem;

    [SerializeField]
    private GameObject m_GoNoneRes;

    [SerializeField]
    private BoxCollider m_ColliderItem;
    [SerializeField]
    private GameObject m_objTipsUnSell;

    /// <summary>
    /// Id currently shown; 0 means empty and forces a fresh lookup on the next SetWishItemInfo.
    /// </summary>
    private uint m_nItemID;

    private PersonalBoard_WishControl m_WishControl;

    private CItemInfo m_ItemInfo;

    /// <summary>
    /// False when the item's resources are absent from the installed package; decides whether a
    /// click offers buying or a download.
    /// </summary>
    private bool m_bHasRes;

    /// <summary>
    /// Icon key passed to IconLoader, kept so the same key and callback can be released when the
    /// item is cleared.
    /// </summary>
    private string m_strAtlasName = String.Empty;

    public override void OnHideItem()
    {
        ClesrWishItem();
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Callback from IconLoader.LoadTextureAsync. A missing texture falls back to the default icon,
    /// and the loading overlay is hidden in either case.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture itemTexture = IconLoader.GetTexture(strKey);
        if (itemTexture != null)
        {
            m_SpriteIcon.mainTexture = itemTexture;
            m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(itemTexture);
        }
        else
        {
            SetToDefaultWishIcon();
            Debug.Log("PersonalBoard_WishItem LoadIconFinish, There is no texture : " + strKey);
        }
        EnableLoadingTexture(false);
    }

    public void SetWishItemInfo(uint itemID, bool isOnSell, PersonalBoard_WishControl control)
    {
        // An item that is not on sell loses its collider so it can't be clicked, and shows the
        // unsell tip instead.
        m_ColliderItem.enabled = isOnSell;
        m_objTipsUnSell.SetActive(!isOnSell);
        m_WishControl = control;
        // Assumed available until the lookup below finds an item that is not new and is cloth, in
        // the New package type.
        m_bHasRes = true;
        // The lookup and icon load run only when the view is empty or the id changed. A repeat
        // call with the same id keeps the current icon and only updates the sell state and the
        // control.
        if (m_ItemInfo == null || m_nItemID == 0 || m_nItemID != itemID)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
            if (itemInfo != null)
            {
                m_LabelItemName.text = itemInfo.m_strName;
                m_strAtlasName = itemInfo.m_strIcon;
                EnableLoadingTexture(true);
                IconLoader.LoadTextureAsync(m_strAtlasName, LoadIconFinish);
                m_nItemID = itemID;
                m_ItemInfo = itemInfo;
                if (CommonValue.s_PackageType == Package_Type.New)
                {
                    if (!m_ItemInfo.m_bIsNew && m_ItemInfo.IsCloth())
                    {
                        m_bHasRes = false;
                    }
                }
            }
            else
            {
                // On a failed lookup the name, icon and stored id are left as they were.
                Debug.LogError("PersonalBoard_WishItem SetWishItemInfo,Item can not be null. " + m_nItemID);
            }
        }
        
        if(m_GoNoneRes != null)
        {
            m_GoNoneRes.SetActive(!m_bHasRes);
        }
    }

    void ClesrWishItem()
    {
        m_nItemID = 0;
        m_bHasRes = false;
        // Release only when something was loaded, so an empty view doesn't release an empty key.
        if (m_ItemInfo != null)
        {
            SetToDefaultWishIcon();
            IconLoader.ReleaseTexture(m_strAtlasName, LoadIconFinish);
            m_ItemInfo = null;
        }
        m_strAtlasName = String.Empty;
    }

    void OnClickItem()
    {
        // 资源无效则弹出下载资源的提示
        if (m_bHasRes)
        {
            m_FsmWishItem.SendEvent("ShowBuyBtn");
        }
        else
        {
            // The first format argument is left empty; the second is the package size.
            string strMsg = SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize });
            TipsBoxMgr.ShowYesNoTipsBox(strMsg, DoDownLoadPackage, null);
        }
    }
	
	void DoDownLoadPackage()
	{
        PAutoUpdateLogic.DownloadPackage();
	}

    void OnClickBuyBtn()
    {
        if (m_WishControl != null)
        {
            m_WishControl.RequestBuyItem(m_nItemID);
        }
        // 恢复面板
        m_FsmWishItem.SendEvent("HideBuyBtn");
    }

    void OnClickDeleteBtn()
    {
        string strTips = SystemTips.GetTipsContent("MyWish_ConfirmDelete");
        TipsBoxMgr.ShowYesNoTipsBox(strTips, DoDeleteWishItem, null);
    }

    void DoDeleteWishItem()
    {
        if (m_WishControl != null)
        {
            m_WishControl.RequestDeleteItem(m_nItemID);
        }
    }

    void SetToDefaultWishIcon()
    {
        m_SpriteIcon.mainTexture = m_DefaultTexture;
        m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
    }
}
