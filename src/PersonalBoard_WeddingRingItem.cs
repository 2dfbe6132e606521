/*
 * One ring entry in the list. SetRingItemInfo shows the ring's name and required intimacy from the
 * item table and starts an asynchronous icon load, which LoadIconFinish then applies. When the
 * drag panel hides the item, ClesrRingItem releases the icon and forgets the ring so reuse loads
 * it again. Press, release and drag events send events to a PlayMakerFSM to show or hide a tip,
 * and m_bIsShowTips pairs each show with exactly one hide.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;

public class PersonalBoard_WeddingRingItem : DragpanelItem
{
    #region Variable
        
    [SerializeField] UILabel m_LabelRingName;
    [SerializeField] UILabel m_LabelIntimacy;
    [SerializeField] UITexture m_SpriteRingIcon;
    [SerializeField] GameObject m_LoadingTexture;
    [SerializeField] PlayMakerFSM m_FsmRingItem;

    uint m_nItemID = 0;
    WeddingRingInfo m_RingInfo;
    bool m_bIsShowTips = false;
    string m_strIconName = string.Empty;

    #endregion

    #region Function

    public override void OnHideItem()
    {
        ClesrRingItem();
    }

    void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        if (tex != null)
        {
            m_SpriteRingIcon.gameObject.SetActive(true);
            m_SpriteRingIcon.mainTexture = tex;
            m_SpriteRingIcon.transform.localScale = CommonFunc.GetTextureScale(tex);
        }
        else
        {
            m_SpriteRingIcon.gameObject.SetActive(false);
            Debug.Log("PersonalBoard_WeddingRingItem LoadIconFinish, There is no Texture : " + strKey);
        }
        m_LoadingTexture.SetActive(false);
    }

    public void SetRingItemInfo(WeddingRingInfo ringInfo)
    {
        // Reloads only when the item is empty or holds a different ring; the same ring ID does
        // nothing. An ID missing from the item table leaves the icon hidden and the stored state
        // unchanged.
        if ((m_RingInfo == null) || (m_nItemID == 0) || (m_nItemID != ringInfo.m_nItemID))
        {
            m_SpriteRingIcon.gameObject.SetActive(false);
            CItemInfo item = ItemDataMgr.GetByID(ringInfo.m_nItemID);
            if (item != null)
            {
                // The icon name is stored before the async load, so ClesrRingItem can unregister
                // the callback even if the load has not finished.
                m_strIconName = item.m_strIcon;
                m_LoadingTexture.SetActive(true);
                IconLoader.LoadTextureAsync(item.m_strIcon, LoadIconFinish);
                m_LabelRingName.text = item.m_strName;
                m_LabelIntimacy.text = ringInfo.m_nIntimacy.ToString();
                m_nItemID = ringInfo.m_nItemID;
                m_RingInfo = ringInfo;
            }
        }
    }

    void Start()
    {
        // Listeners are added once, in Start, for the item's own GameObject.
        UIEventListener.Get(gameObject).onPress += OnPressRingItem;
        UIEventListener.Get(gameObject).onDrag += OnDragRingItem;
    }

    void ClesrRingItem()
    {
        m_nItemID = 0;
        m_RingInfo = null;
        if (!string.IsNullOrEmpty(m_strIconName))
        {
            IconLoader.ReleaseTexture(m_strIconName, LoadIconFinish);
            m_strIconName = string.Empty;
        }
    }
    #endregion

    #region NGUI
    void OnPressRingItem(GameObject go, bool ispressed)
    {
        if (ispressed)
        {
            if (!m_bIsShowTips)
            {
                m_bIsShowTips = true;
                m_FsmRingItem.SendEvent("OnPressRing");
            }
        }
        else
        {
            if (m_bIsShowTips)
            {
                m_bIsShowTips = false;
                m_FsmRingItem.SendEvent("OnReleaseRing");
            }
        }
    }

    void OnDragRingItem(GameObject go, Vector2 delta)
    {
        // Starting a drag closes an open tip so scrolling does not leave it showing.
        if (m_bIsShowTips)
        {
            m_bIsShowTips = false;
            m_FsmRingItem.SendEvent("OnReleaseRing");
        }
    }
    #endregion
}
