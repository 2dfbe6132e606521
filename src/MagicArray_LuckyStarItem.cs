/*
 * Shows one lucky-star entry in an overlapped grid: portrait, VIP badge, role name and rewarded
 * item. InitItem stores the entry and fills the view, and RefreshItem refills it. The portrait
 * loads in a coroutine. Release stops that coroutine and then frees the photo, both on DestroyItem
 * and whenever the object is disabled. Clicking the item asks to view the role's info card.
 */
using UnityEngine;
using PrideLor.Client.Common;
using System.Collections;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic;
public class MagicArray_LuckyStarItem : OverlappedItemBase
{
    [SerializeField]
    private Glob_UIPhoto m_Photo;
    [SerializeField]
    private UISprite m_spriteVip;
    [SerializeField]
    private UILabel m_labelRoleName;
    [SerializeField]
    private GlobUI_GoodsItem m_GoodsItem;

    /// <summary>
    /// Created on first use by PhotoCoroutine and bound to LoadPhoto.
    /// </summary>
    private CoroutineHelper m_PhotoCoroutine;

    private MagicArrayLuckyStarInfo m_luckyStarInfo;

    private CoroutineHelper PhotoCoroutine
    {
        get
        {
            if (m_PhotoCoroutine == null)
            {
                m_PhotoCoroutine = new CoroutineHelper(this, LoadPhoto);
            }

            return m_PhotoCoroutine;
        }
    }

    public override void InitItem(object data)
    {
        // data must be a MagicArrayLuckyStarInfo, since another type throws InvalidCastException;
        // null is accepted and then logged by FillData.
        m_luckyStarInfo = (MagicArrayLuckyStarInfo)data;
        FillData();
    }

    public override void RefreshItem()
    {
        FillData();
    }

    public override void DestroyItem()
    {
        Release();
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {

    }

    void OnDisable()
    {
        Release();
    }

    void FillData()
    {
        // Starts the portrait load before the null check; LoadPhoto itself does nothing without an
        // entry.
        PhotoCoroutine.StartCoroutine(true);

        if (m_luckyStarInfo != null)
        {
            // The badge is hidden for VIP level 0, but its sprite and scale are still set.
            UIUtils.SetActive(m_spriteVip,m_luckyStarInfo.m_nVipLv != 0);
            m_spriteVip.spriteName = VIPData.GetVIPSpriteName(true,m_luckyStarInfo.m_nVipLv);
            m_spriteVip.cachedTransform.localScale = GlobalFunc.SpriteScale(m_spriteVip.atlas, m_spriteVip.spriteName);
            m_labelRoleName.text = m_luckyStarInfo.m_strRoleName;

            m_GoodsItem.InitGlobItem(m_luckyStarInfo.m_ItemElem);
        }
        else
        {
            Debug.LogError("magicArray luckystarInfo is null");   
        }
    }

    private IEnumerator LoadPhoto()
    {
        IEnumerator itor = null;
        if (m_Photo != null && m_luckyStarInfo != null)
        {
            itor = m_Photo.LoadPhoto(m_luckyStarInfo.m_nRoleId, m_luckyStarInfo.SexType, PhotoType.Normal);
            // Advances the photo loader one step per frame until it finishes.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Stops the load first, then frees the photo and forgets the entry, so a later RefreshItem
    /// without InitItem only logs the missing data.
    /// </summary>
    private void Release()
    {
        PhotoCoroutine.StopCoroutine();

        if (m_Photo != null)
        {
            m_Photo.ReleasePhoto();
        }

        m_luckyStarInfo = null;
    }

    void OnClickItemSelf()
    {
        if (m_luckyStarInfo != null)
        {
            MainLogic.RequestViewInfocard(m_luckyStarInfo.m_nRoleId);
        }
    }
}
