/*
 * Shows the cloth list for the handbook. It keeps the current effect, type and sort filters and
 * builds a seed from them, or from a name or attribute search, or from the server's collection
 * reply. The seed's list goes both to the grid and into a linked list, so the detail view can
 * receive the clicked entry's node. The filter panels' buttons call back into OnEffectFilter,
 * OnClothTypeFilter and OnSortFilter. m_FilterChk is shown only while the list comes from those
 * filters rather than from a search or the collection.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;
using System.Collections.Generic;
using PrideLor.Client.Data.Handbook;

public class HandbookUI_ClothLibraryCtrl : NetMonoBehaviour, IUISearchHandler , IHandbookUI_LibraryHandler
{
    [SerializeField]
    private HandbookUI_ClothLibraryGrid mGrid;
    [SerializeField]
    private HandbookUI_DetailCtrl mDetailCtrl;

    [SerializeField]
    private HandbookUI_FilterUI mFilterCtrl;
    [SerializeField]
    private HandbookUI_FilterBtnBase mDefaultEffect;
    [SerializeField]
    private HandbookUI_FilterBtnBase mDefaultClothType;
    [SerializeField]
    private HandbookUI_FilterBtnBase mDefaultSort;
    [SerializeField]
    private FilterBtn mFilterBtnEffect;
    [SerializeField]
    private FilterBtn mFilterBtnClothType;
    [SerializeField]
    private FilterBtn mFilterBtnSort;

    [SerializeField]
    private HandbookUI_EffectFilter mEffectFilter;
    [SerializeField]
    private HandbookUI_ClothTypeFilter mClothTypeFilter;
    [SerializeField]
    private HandbookUI_SortFilter mSortFilter;

    [SerializeField]
    private PlayMakerFSM m_ItemCountFSM;

    [SerializeField]
    private GameObject[] m_FilterChk;

    [SerializeField]
    private GameObject mLabelNoneCollect;

    /// <summary>
    /// Current filter state, reset by Init on every show and read by OnRefreshHandbook.
    /// </summary>
    private EffectLevel mEffectLevel = EffectLevel.All;
    private HandbookClothTypeFilter mClothType = HandbookClothTypeFilter.All;
    private HandbookSortType mSortType;

    /// <summary>
    /// Created on the first refresh and reused after that through ResetHandBookSeed.
    /// </summary>
    private HandbookSeed mHandbookSeed = null;

    /// <summary>
    /// Holds the same entries in the same order as the grid's last list, so a clicked item can be
    /// located as a node.
    /// </summary>
    private LinkedList<CHandbookInfo> m_LinkedListHandbookInfo = new LinkedList<CHandbookInfo>();


    /// <summary>
    /// Finds the first node equal to the clicked entry and passes the node, not the entry, to the
    /// detail view. An entry that is not in the current list is ignored.
    /// </summary>
    public void OnClickItem(CHandbookInfo handbookInfo)
    {
        if (handbookInfo != null)
        {
            LinkedListNode<CHandbookInfo> node = m_LinkedListHandbookInfo.Find(handbookInfo);
            if (node != null)
            {
                mDetailCtrl.OnShow(node);
            }
        }
    }

    /// <summary>
    /// Sends ShowPage to the page-count FSM when one is assigned.
    /// </summary>
    public void OnDragItem()
    {
        if (m_ItemCountFSM != null)
        {
            m_ItemCountFSM.SendEvent("ShowPage");
        }
    }

    public ESerchUIUseAddress SerchUIUseAddress
    {
        get
        {
            return ESerchUIUseAddress.HandBook;
        }
    }


    /// <summary>
    /// Showing always resets the filters to All, All and NewFront before refreshing. Hiding only
    /// deactivates the object.
    /// </summary>
    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);

        if (bShow)
        {
            Init();

            OnRefreshHandbook();
        }
    }

    /// <summary>
    /// Each summary button is reset to its inspector default so that its icon and label match the
    /// reset filters.
    /// </summary>
    private void Init()
    {

        mFilterCtrl.OnInit();
        mFilterBtnEffect.Init(mDefaultEffect);
        mFilterBtnClothType.Init(mDefaultClothType);
        mFilterBtnSort.Init(mDefaultSort);
        mEffectLevel = EffectLevel.All;
        mClothType = HandbookClothTypeFilter.All;
        mSortType = HandbookSortType.NewFront;

        mLabelNoneCollect.SetActive(false);
    }

    /// <summary>
    /// The level is stored before refreshing so the new list uses it. The summary button then
    /// copies the clicked button's icon and label, and the filter panel is closed.
    /// </summary>
    public void OnEffectFilter(HandbookUI_EffectFilterBtn btn)
    {
        mEffectLevel = btn.Level;

        mLabelNoneCollect.SetActive(false);

        OnRefreshHandbook();

        mFilterBtnEffect.Init(btn);

        mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.None);
    }

    public void OnClothTypeFilter(HandbookUI_ClothTypeFilterBtn btn)
    {
        mClothType = btn.ClothType;

        mLabelNoneCollect.SetActive(false);

        OnRefreshHandbook();

        mFilterBtnClothType.Init(btn);
        mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.None);
    }

    /// <summary>
    /// Follows the same sequence as the other filters; the empty-collection label is cleared inside
    /// RefreshHandbookSeed.
    /// </summary>
    public void OnSortFilter(HandbookUI_SortFilterBtn btn)
    {
        mSortType = btn.SortType;

        OnRefreshHandbook();

        mFilterBtnSort.Init(btn);
        mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.None);
    }

    /// <summary>
    /// Names that are empty or only whitespace are ignored. Search results replace the filtered
    /// list, so the filter check marks are hidden, while the stored filters are kept for the next
    /// OnRefreshHandbook.
    /// </summary>
    public void OnSearchName(string itemName)
    {
        if (string.IsNullOrEmpty(itemName.Trim()))
        {
            return;
        }

        IHandbookSeed handbookSeed = new SearchHandbookSeed(itemName, CommonLogicData.MainPlayer.RoleAttr.IsBoy);

        SetFilterChk(false);
        RefreshHandbookSeed(handbookSeed);
    }

    /// <summary>
    /// The search category is first mapped to a handbook cloth type; a category with no mapping
    /// falls back to Begin.
    /// </summary>
    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
    {
        IHandbookSeed handbookSeed = new SearchHandbookSeed(GetClothType(filter), nAttr, CommonLogicData.MainPlayer.RoleAttr.IsBoy);

        SetFilterChk(false);
        RefreshHandbookSeed(handbookSeed);
    }

    /// <summary>
    /// These are the seven categories this page offers to the search UI. GetClothType also maps the
    /// badge, wing-only, wedding ring and hand-only values.
    /// </summary>
    public List<EItemSearchFilter> GetFilterList()
    {
        return new List<EItemSearchFilter>()
        {
            EItemSearchFilter.HAIR,
            EItemSearchFilter.JACKET,
            EItemSearchFilter.PANT,
            EItemSearchFilter.SHOES,
            EItemSearchFilter.HANDWING,
            EItemSearchFilter.OTHER,
            EItemSearchFilter.TATTOO
        };
    }

    /// <summary>
    /// Both HANDWING and HANDONLY map to Hand. Any other unlisted value logs a message and returns
    /// Begin.
    /// </summary>
    private HandbookClothTypeFilter GetClothType(EItemSearchFilter filter)
    {
        HandbookClothTypeFilter type = HandbookClothTypeFilter.All;
        switch (filter)
        {
            case EItemSearchFilter.HAIR:
                type = HandbookClothTypeFilter.Hair;
                break;
            case EItemSearchFilter.JACKET:
                type = HandbookClothTypeFilter.Coat;
                break;
            case EItemSearchFilter.PANT:
                type = HandbookClothTypeFilter.Pant;
                break;
            case EItemSearchFilter.SHOES:
                type = HandbookClothTypeFilter.Shoes;
                break;
            case EItemSearchFilter.BADGE:
                type = HandbookClothTypeFilter.Badge;
                break;
            case EItemSearchFilter.WINGONLY:
                type = HandbookClothTypeFilter.Wing;
                break;
            case EItemSearchFilter.HANDWING:
                type = HandbookClothTypeFilter.Hand;
                break;
            case EItemSearchFilter.WEDDINGRING:
                type = HandbookClothTypeFilter.WeddingRing;
                break;
            case EItemSearchFilter.OTHER:
                type = HandbookClothTypeFilter.Other;
                break;
            case EItemSearchFilter.HANDONLY:
                type = HandbookClothTypeFilter.Hand;
                break;
            case EItemSearchFilter.TATTOO:
                type = HandbookClothTypeFilter.Tattoo;
                break;
            default:
                type = HandbookClothTypeFilter.Begin;
                Debug.Log("On Choose Item Filter Error!");
                break;
        }
        return type;
    }


    /// <summary>
    /// Registers this object as the grid's handler; OnDestroy clears the registration after the
    /// base cleanup.
    /// </summary>
    private void Awake()
    {
        mGrid.SetHandler(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mGrid.SetHandler(null);
    }

    /// <summary>
    /// Builds the seed from the stored filters and the main player's gender, then marks the list as
    /// filter-driven by showing m_FilterChk.
    /// </summary>
    private void OnRefreshHandbook()
    {
        if (mHandbookSeed == null)
        {
            mHandbookSeed = new HandbookSeed(
                    mEffectLevel,
                    mClothType,
                    mSortType,
                    CommonLogicData.MainPlayer.RoleAttr.IsBoy);
        }
        else
        {
            mHandbookSeed.ResetHandBookSeed(
                    mEffectLevel,
                    mClothType,
                    mSortType,
                    CommonLogicData.MainPlayer.RoleAttr.IsBoy);
        }

        SetFilterChk(true);
        RefreshHandbookSeed(mHandbookSeed);
    }

    /// <summary>
    /// Shared by filtered and searched lists. It hides the empty-collection label, then feeds the
    /// same list to the grid and the linked list so that both stay in step.
    /// </summary>
    private void RefreshHandbookSeed(IHandbookSeed seed)
    {
        mLabelNoneCollect.SetActive(false);
        List<CHandbookInfo> list = seed.GetHandbookInfoList();
        mGrid.RefreshGrid(list);
        RefreshHandbookLinkedList(list);
    }

    private void OnClickMyCollect()
    {
        RequestMyCollect();
    }

    private void OnClickClose()
    {
        Show(false);
    }

    /// <summary>
    /// Each filter panel opens with the button matching the current filter already checked.
    /// </summary>
    private void OnClickEffectFilter()
    {
        mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.EffectLevel);

        mEffectFilter.OnInit(mEffectLevel);
    }

    private void OnClickClothTypeFilter()
    {
        mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.ClothType);

        mClothTypeFilter.OnInit(mClothType);
    }

    private void OnClickSortFilter()
    {
        mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.Sort);

        mSortFilter.OnInit(mSortType);
    }

    /// <summary>
    /// The list is rebuilt from scratch and keeps the input order.
    /// </summary>
    private void RefreshHandbookLinkedList(List<CHandbookInfo> list)
    {
        m_LinkedListHandbookInfo.Clear();

        for (int i = 0; i < list.Count; ++i)
        {
            m_LinkedListHandbookInfo.AddLast(list[i]);
        }
    }


    private void SetFilterChk(bool show)
    {
        for(int i = 0; i < m_FilterChk.Length; ++i)
        {
            m_FilterChk[i].SetActive(show);
        }
    }

    /// <summary>
    /// The reply processor is registered in Start, which Unity runs once, on the object's first
    /// active frame.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMyCollectHandbook, new NetMsgProcessor(OnGetMyCollect));
    }

    /// <summary>
    /// Sends the request and starts waiting for the matching reply type. The grid changes only when
    /// OnGetMyCollect receives that reply.
    /// </summary>
    private void RequestMyCollect()
    {
        GameMsg_C2S_RequestMyCollectHandbook requestMsg = new GameMsg_C2S_RequestMyCollectHandbook();
        NetworkMgr.SendMsg(requestMsg);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestMyCollectHandbook);
    }

    /// <summary>
    /// A reply of any other type is ignored. The collection list replaces the grid and the linked
    /// list. The empty label shows when the reply holds no entries, and the filter marks are hidden
    /// because this list is not filter-driven.
    /// </summary>
    private void OnGetMyCollect(GameMsgBase msg)
    {
        GameMsg_S2C_RequestMyCollectHandbook collectMsg = msg as GameMsg_S2C_RequestMyCollectHandbook;
        if (collectMsg != null)
        {
            IHandbookSeed seed = new CollectHandbookSeed(collectMsg.mListCollectHandbook);

            List<CHandbookInfo> list = seed.GetHandbookInfoList();

            mGrid.RefreshGrid(list);

            RefreshHandbookLinkedList(list);

            mLabelNoneCollect.SetActive(collectMsg.mListCollectHandbook.Count == 0);

            SetFilterChk(false);
        }
    }

    /// <summary>
    /// Summary display for one filter category. Init copies the chosen button's sprite name and
    /// label text, and skips any field left unassigned here.
    /// </summary>
    [System.Serializable]
    private class FilterBtn
    {
        [SerializeField]
        private UISprite mSpriteIcon;
        [SerializeField]
        private UILabel mLabelName;

        public void Init(HandbookUI_FilterBtnBase btn)
        {
            if (mSpriteIcon != null)
            {
                mSpriteIcon.spriteName = btn.SpriteIcon.spriteName;
            }


            if (mLabelName != null)
            {
                mLabelName.text = btn.LabelName.text;
            }
        }
    }
}
