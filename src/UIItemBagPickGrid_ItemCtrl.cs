/*
 * Runs a dress-up picker: it builds a preview character in a UI camera, gathers cloth items from
 * the capsule and storage bag columns that fit the allowed slots, and shows them in a paged grid
 * narrowed by category tab, name search or attribute search. Clicking an item puts it on or takes
 * it off through a MallFitting session, and Save hands the fitted slots to the caller's callback.
 * InitPickGrid must be run as a coroutine before anything else, because it creates the player,
 * sets up the tabs, fills m_AllItem and starts the fitting session that every later call reads.
 * HideGrid tears this down again, and a sign-up guide is advanced as the player clicks tabs,
 * items, the slider and Save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Common.Messengers;

/// <summary>
/// The filter tabs, the search UI and the grid call back into this object through the three handler
/// interfaces.
/// </summary>
public class UIItemBagPickGrid_ItemCtrl : MonoBehaviour, IUISearchHandler, IUpdatePageHandler, IItemBagFilterHandler
{
	/// <summary>
	/// Holds one tab per bag filter. The ALL tab is always shown, and each other tab is shown only
	/// if its filter matches an allowed slot.
	/// </summary>
	[SerializeField]
	UI_ItemBagPickFilterItem[] m_FilterItem;
	[SerializeField]
	OverlappedGrid		m_OverlappedGrid;
	[SerializeField]
	UILabel				m_ItemPage;
	[SerializeField]
	UIGrid				m_Grid;
	[SerializeField]
	UIPlayerShow		m_PlayerShow;

	[SerializeField]
	CreatePrefab		m_UISearch;
	
	[SerializeField]
	UIScrollBar mScrollBar;
	[SerializeField]
	StarShowGuideDragCheck mDragCheck;
	
	[SerializeField]
	StarShowSignUpGuideMgr mStarShowSignUpGuideMgr;
	[SerializeField]
	GameObject mStarShouGuideFrame;

	/// <summary>
	/// Hidden when the grid is set up and shown again whenever an item is clicked.
	/// </summary>
	[SerializeField]
	GameObject m_GoSaveEffect;
	/// <summary>
	/// Preview character. It is created in InitPickGrid and destroyed in HideGrid.
	/// </summary>
	PlayerBase	m_Player;
	SearchUI	m_SearchUI;

	/// <summary>
	/// Master list that every category, name and attribute list is filtered from. It stays null
	/// until InitPickGrid fills it.
	/// </summary>
	List<CItemBase>	m_AllItem;
	Callback<Dictionary<ItemCloth_Type,uint>> m_SaveCallBack;
	Callback m_SelectItemCallBack;
	ItemBagSort m_Sort = new ItemBagSort();

	/// <summary>
	/// Its CurrentFittingCloths maps each slot to the worn item type id, and 0 means the slot is
	/// empty.
	/// </summary>
	MallFitting m_Fitting = new MallFitting();
	public MallFitting Fitting { get{return m_Fitting;} }
	/// <summary>
	/// World position reserved for the preview model. HideGrid must hand it back.
	/// </summary>
	Vector3 m_RegistPos = Vector3.zero;
	/// <summary>
	/// curPage is zero-based, so page 0 of 3 is shown as "1" and "3".
	/// </summary>
	public void OnUpdatePage( int curPage, int totalPage )
	{
		m_ItemPage.text = SystemTips.GetTipsContent("ItemBag_Page"
			, string.Empty
			, (curPage+1).ToString()
			, totalPage.ToString()
			);
	}
	
	/// <summary>
	/// Rebuilds the grid for the chosen tab first, then finishes whichever guide step belongs to
	/// that tab.
	/// </summary>
	public void OnClickFilter(ItemBagFilter filter)
	{
		
		this.ResetFilter( filter ,false);
		ToNextGuide(filter);
	}

	/// <summary>
	/// An empty or null name yields an empty list, which clears the grid.
	/// </summary>
	public void OnSearchName( string itemName )
	{
		m_OverlappedGrid.RefreshGrid( GetSearchNameList(itemName), this );
	}
	
	public void OnSearchAttribute( EItemSearchFilter filter, byte nAttr )
	{
		ItemBagFilter type = GetItemBagFitler( filter );
		m_OverlappedGrid.RefreshGrid( GetSearchAttributeList(type, nAttr), this );
	}

	/// <summary>
	/// Lists the seven categories offered to the search UI. GetItemBagFitler also maps PROPS, BADGE
	/// and WEDDINGRING, which this list does not offer.
	/// </summary>
	public List<EItemSearchFilter> GetFilterList()
	{
		List<EItemSearchFilter> lst = new List<EItemSearchFilter>{
			EItemSearchFilter.HAIR,
			EItemSearchFilter.JACKET,
			EItemSearchFilter.PANT,
			EItemSearchFilter.SHOES,
			EItemSearchFilter.HANDWING,
			EItemSearchFilter.OTHER,
			EItemSearchFilter.TATTOO
		};
		return lst;
	}

	/// <summary>
	/// The category list comes from GetFilterItemList, so ALL covers only the visible tabs.
	/// ClothAttributeData then narrows it to the items that carry the given attribute.
	/// </summary>
	private List<CItemBase> GetSearchAttributeList( ItemBagFilter filterType, byte nAttr )
	{
		List<CItemBase> lst = GetFilterItemList( filterType );
		var sortLst = ClothAttributeData.GetItemBagListByAttr(lst, nAttr);
		return sortLst;
	}
	
	private List<CItemBase> GetSearchNameList( string searchName )
	{
		List<CItemBase> lst = new List<CItemBase>();
		// Only items under the visible tabs are searched. string.Contains is ordinal, so the match
		// is case-sensitive: "Hat" finds "Red Hat" but not "red hat".
		if( !string.IsNullOrEmpty(searchName) )
		{
			List<CItemBase> allLst = GetFilterItemList( ItemBagFilter.ALL );
			CItemBase itemBase = null;
			for( int i=0; i< allLst.Count; i++ )
			{
				itemBase = allLst[i];
				if(itemBase!=null && itemBase.ItemInfo!=null && itemBase.ItemInfo.m_strName.Contains(searchName) )
				{
					lst.Add( itemBase );
				}
			}
		}
		return lst;
	}

	/// <summary>
	/// Any search filter without a case here falls back to ALL and is logged.
	/// </summary>
	private ItemBagFilter GetItemBagFitler( EItemSearchFilter filter )
	{
        ItemBagFilter itemFilter = ItemBagFilter.OTHER;
        switch (filter)
        {
        case EItemSearchFilter.HAIR:
            itemFilter = ItemBagFilter.HAIR;
            break;  
        case EItemSearchFilter.JACKET:
            itemFilter = ItemBagFilter.JACKET;
            break;  
        case EItemSearchFilter.PANT:
            itemFilter = ItemBagFilter.PANT;
            break;  
        case EItemSearchFilter.SHOES:
            itemFilter = ItemBagFilter.SHOES;
            break;  
        case EItemSearchFilter.PROPS:
            itemFilter = ItemBagFilter.PROPS;
            break;  
        case EItemSearchFilter.BADGE:
            itemFilter = ItemBagFilter.BADGE;
            break;  
        case EItemSearchFilter.HANDWING:
            itemFilter = ItemBagFilter.HANDWING;
            break;
        case EItemSearchFilter.WEDDINGRING:
            itemFilter = ItemBagFilter.WEDDINGRING;
            break;
        case EItemSearchFilter.OTHER:
            itemFilter = ItemBagFilter.OTHER;
            break;  
        case EItemSearchFilter.TATTOO:
            itemFilter = ItemBagFilter.TATTOO;
            break;
        default:
            itemFilter = ItemBagFilter.ALL;
                Debug.Log("On Choose Item Filter Error!");
            break;
        }
        return itemFilter;
	}

	public ESerchUIUseAddress SerchUIUseAddress 
	{
		get { return ESerchUIUseAddress.StarShowItemBagPick; }
	}

	public void ShowSaveEffect(bool isShow)
	{
		if(m_GoSaveEffect != null){
			m_GoSaveEffect.SetActive(isShow);
		}
	}

	/// <summary>
	/// A null param does nothing. The order matters: the player exists before its physics, and the
	/// tabs are shown before ResetFilter(ALL) reads their IsShow. Inner coroutines are drained by
	/// hand with MoveNext, so each of their steps costs one frame, and any yield instruction they
	/// return is not passed on to Unity.
	/// </summary>
	public IEnumerator InitPickGrid( ItemBagPickParam param, Callback selectItemCallBack )
	{
		if(param!=null)
		{
			m_SelectItemCallBack = selectItemCallBack;
			ShowSaveEffect(false);
			// Copies the slot array, so a null array becomes an empty list, and then no item
			// passes CheckFilter.
			List<ItemCloth_Type> fileterList = new List<ItemCloth_Type>();   
			if (param.m_ClothTypeArr!=null)
			{
				fileterList.AddRange(param.m_ClothTypeArr);  
			} 
			m_SaveCallBack = param.m_SaveCallBack;
			if(m_SearchUI != null)
			{
				m_SearchUI.gameObject.SetActive(false);
			}
			m_Player = CreatePlayer();
			IEnumerator itor = CreatePlayerPhysics();
			while( itor.MoveNext() )
			{
				yield return null;
			}

			InitFilterItem( ParseFileter(fileterList) );

			m_AllItem = BuildAllItem( 
				new Item_Column[]{ Item_Column.ItemBagColumn_ClothCapsule,Item_Column.ItemBagColumn_Storage},
				fileterList
				,param.m_PermanentFilter);

            // Shares the built list with StarShowUtils. ClearSearchData clears it again.
            StarShowUtils.SetCItemList(m_AllItem);
			m_Fitting.BeginFitting(m_Player);
			Dictionary<ItemCloth_Type, uint> clothDic = param.m_DefaultShow;
			CItemInfo itemInfo = null;
			// Default clothes are tried on only for slots in the allowed list, and ids unknown to
			// ItemDataMgr are skipped.
			if( clothDic!=null )
			{
				foreach( ItemCloth_Type t in clothDic.Keys)
				{
					if( fileterList.Contains( t ) )
					{
						itemInfo = ItemDataMgr.GetByID( clothDic[t] );
						if( itemInfo!=null )
						{
							itor = m_Fitting.TryOnCloth( itemInfo );
							while( itor.MoveNext() )
							{
								yield return null;
							}
						}
					}
				}
			}
			
			ResetFilter( ItemBagFilter.ALL,true );

	        if (mStarShowSignUpGuideMgr != null && StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.SignUp))
			{
	            mStarShowSignUpGuideMgr.BuildGuideDic();
	            mStarShowSignUpGuideMgr.ShowCurrentGuide();
			}
        }
    }

	/// <summary>
	/// Brings the fitting to newCloth by taking off what changed before putting on the new items.
	/// onFinish runs even when m_Fitting is null.
	/// </summary>
	public IEnumerator RefreshPickGrid( Dictionary<ItemCloth_Type, uint> newCloth, Callback onFinish)
	{
		if( m_Fitting!=null )
		{
			List<uint> tryOnList = new List<uint>();
			List<uint> tryOffList = new List<uint>();
			// Example: current {Hair:101, Body:200} and new {Hair:102, Leg:300} give tryOff [101,
			// 200] and tryOn [102, 300].
			ParseTryOnOffList( m_Fitting.CurrentFittingCloths, newCloth, tryOffList, tryOnList );
			IEnumerator itor = TryOffCloth(tryOffList);
			while( itor.MoveNext() )
			{
				yield return null;
			}
			itor = TryOnCloth(tryOnList);
			while( itor.MoveNext() )
			{
				yield return null;
			}
		}
		else
		{
			Debug.LogError("UIItemBagPickGrid_ItemCtrl.RefreshPickGrid m_Fitting can not be null");
		}

		if ( onFinish != null )
		{
			onFinish();
		}
	}

	/// <summary>
	/// Picks the move animation from the current fitting, using the wing's animation when a wing is
	/// worn, before EndFitting and BeginFitting restart the session on the same player. The grid is
	/// then rebuilt for ALL.
	/// </summary>
	public void ResetShow()
	{
		if(m_Player != null && m_Player.RoleStyle != null)
		{
			if(m_Fitting.CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Wing] != 0)
			{
				m_Player.RoleStyle.ChangeMoveAnimation(m_Fitting.CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Wing],ItemCloth_Type.ItemCloth_Type_Wing) ;
			}
			else
			{
				m_Player.RoleStyle.ChangeMoveAnimation() ;
			}
		}

		m_Fitting.EndFitting(m_Player);
		m_Fitting.BeginFitting(m_Player);
		ResetFilter( ItemBagFilter.ALL,true );
	}

	/// <summary>
	/// An id of 0 marks an empty slot and is skipped. An id that ItemDataMgr does not know is
	/// logged and skipped.
	/// </summary>
	IEnumerator TryOffCloth(List<uint> tryOffList)
	{
		if( m_Fitting!=null )
		{
			CItemInfo itemInfo = null;
			IEnumerator itor = null;
			for( int i=0;i<tryOffList.Count; i++)
			{
				if(tryOffList[i]==0)
				{
					continue;
				}
				itemInfo = ItemDataMgr.GetByID(tryOffList[i]);
				if( itemInfo !=null)
				{
					itor = m_Fitting.TryOffCloth(itemInfo);
					while( itor.MoveNext() )
					{
						yield return null;
					}
				}
				else
				{
					Debug.LogError("UIItemBagPickGrid_ItemCtrl.TryOffCloth itemInfo can not be null");
				}
			}
		}
		else
		{
			Debug.LogError("UIItemBagPickGrid_ItemCtrl.TryOffCloth m_Fitting can not be null");
		}
	}
	
	IEnumerator TryOnCloth(List<uint> tryOnList)
	{
		if( m_Fitting!=null )
		{
			CItemInfo itemInfo = null;
			IEnumerator itor = null;
			for( int i=0; i< tryOnList.Count; i++)
			{
				if(tryOnList[i]==0)
				{
					continue;
				}
				itemInfo = ItemDataMgr.GetByID(tryOnList[i]);
				if( itemInfo!=null )
				{
					itor = m_Fitting.TryOnCloth(itemInfo);
					while( itor.MoveNext() )
					{
						yield return null;
					}
				}
				else
				{
					Debug.LogError("UIItemBagPickGrid_ItemCtrl.TryOnCloth itemInfo can not be null");
				}
			}
		}
		else
		{
			Debug.LogError("UIItemBagPickGrid_ItemCtrl.TryOnCloth m_Fitting can not be null");
		}
	}

	/// <summary>
	/// Walks every slot from Hair up to, but not including, Max. A slot in both maps with the same
	/// id adds nothing, and a slot in neither map is ignored. A 0 value can be added to a list, and
	/// TryOffCloth and TryOnCloth skip it.
	/// </summary>
	void ParseTryOnOffList(Dictionary<ItemCloth_Type, uint> oldCloth, Dictionary<ItemCloth_Type, uint> newCloth, List<uint> tryOffList, List<uint> tryOnList )
	{
		bool oldHasType = false; 
		bool newHasType = false; 
		uint oldItemType = 0;
		uint newItemType = 0;

		for(ItemCloth_Type t =ItemCloth_Type.ItemCloth_Type_Hair; (int)t < (int)ItemCloth_Type.ItemCloth_Type_Max; t++)
		{
			oldHasType = oldCloth!=null && oldCloth.ContainsKey(t);
			newHasType = newCloth!=null && newCloth.ContainsKey(t);

			if(oldHasType && newHasType)
			{
				newItemType = newCloth[t];
				oldItemType = oldCloth[t];
				if(newItemType != oldItemType)
				{
					tryOffList.Add( oldItemType );
					tryOnList.Add( newItemType );
				}
			}
			else if(oldHasType)
			{
				oldItemType = oldCloth[t];
				tryOffList.Add( oldItemType );
			}
			else if(newHasType)
			{
				newItemType = newCloth[t];
				tryOnList.Add( newItemType );
			}
		}
	}

	/// <summary>
	/// Keeps items that are non-null, valid and cloth in an allowed slot. When permanentFilter is
	/// set, only items whose Matune equals -1 are kept. A null RoleItem gives an empty list.
	/// </summary>
	List<CItemBase> BuildAllItem( Item_Column[] columns, List<ItemCloth_Type> fileterList , bool permanentFilter)
	{
		List<CItemBase> itemList = new List<CItemBase>();

            PlayerItem roleItem = CommonLogicData.MainPlayer.RoleItem;
            if (roleItem != null)
            {
                List<CItemBase> tlist = new List<CItemBase>();
                for (int i = 0; i < columns.Length; i++)
                {
                    tlist.AddRange(roleItem.GetItemList(columns[i]));
                }
                int listLength = tlist.Count;
                for(int i=0;i<listLength;i++)
                {
                    CItemBase item = tlist[i];
                    if(item!= null&& item.IsValid() && CheckFilter(fileterList,item))
                    {
                        if(permanentFilter && item.Matune != -1)
                        {
                            continue;
                        }
                        itemList.Add( item );
                    }
                }
            }

		return itemList;
	}
	
	/// <summary>
	/// Non-cloth items and null items return false. The cloth position is cast straight to a slot
	/// value.
	/// </summary>
	bool CheckFilter(List<ItemCloth_Type>typeList, CItemBase itemBase)
	{
		if (itemBase != null) {
			CItemInfo itemInfo = itemBase.m_ItemInfo;
			if ( itemInfo !=null && itemInfo.IsCloth()) {
				return typeList.Contains ((ItemCloth_Type)itemInfo.GetClothPos());
			}
		}
		return false;
	}

	/// <summary>
	/// ALL always comes first, and duplicates are dropped, so Body and Suit together give a single
	/// JACKET entry. A null input returns null.
	/// </summary>
	List<ItemBagFilter> ParseFileter(List<ItemCloth_Type> fileterList)
	{
		List<ItemBagFilter> lst = null;
		if(fileterList != null)
		{
			lst = new List<ItemBagFilter>();
			lst.Add( ItemBagFilter.ALL );
			ItemBagFilter bagFilter = ItemBagFilter.Max;
			for( int i=0; i< fileterList.Count; i++)
			{
				bagFilter = GetFilterByClothType( fileterList[i] );			
				if( !lst.Contains(bagFilter) )
				{
					lst.Add( bagFilter );
				}
			}
		}
		return lst;
	}
				   
	/// <summary>
	/// Several slots share one tab. For example, Wing, LeftHand and RightHand all map to HANDWING,
	/// and unlisted slots map to Max.
	/// </summary>
	ItemBagFilter GetFilterByClothType(ItemCloth_Type itemCloth_Type)
	{
		switch (itemCloth_Type)
		{
		case ItemCloth_Type.ItemCloth_Type_Hair:
			return ItemBagFilter.HAIR;
		case ItemCloth_Type.ItemCloth_Type_Body:
		case ItemCloth_Type.ItemCloth_Type_Suit:
			return ItemBagFilter.JACKET;
		case ItemCloth_Type.ItemCloth_Type_Leg:
			return ItemBagFilter.PANT;
		case ItemCloth_Type.ItemCloth_Type_Feet:
			return ItemBagFilter.SHOES;
		case ItemCloth_Type.ItemCloth_Type_Wing:
		case ItemCloth_Type.ItemCloth_Type_LeftHand:
		case ItemCloth_Type.ItemCloth_Type_RightHand:
			return ItemBagFilter.HANDWING;
		case ItemCloth_Type.ItemCloth_Type_Face:
		case ItemCloth_Type.ItemCloth_Type_Gloves:
		case ItemCloth_Type.ItemCloth_Type_Cap:
		case ItemCloth_Type.ItemCloth_Type_Facial_Content:
		case ItemCloth_Type.ItemCloth_Type_Shoulders:
		case ItemCloth_Type.ItemCloth_Type_Wrist:
		case ItemCloth_Type.ItemCloth_Type_Hip:
		case ItemCloth_Type.ItemCloth_Type_Socks:
		case ItemCloth_Type.ItemCloth_Type_Skin:
			return ItemBagFilter.OTHER;
		case ItemCloth_Type.ItemCloth_Type_TattooArm:
		case ItemCloth_Type.ItemCloth_Type_TattooLeg:
		case ItemCloth_Type.ItemCloth_Type_TattooBody:
			return ItemBagFilter.TATTOO;
		default:
			return ItemBagFilter.Max;
		}
	}

	/// <summary>
	/// Unregisters the reserved position and destroys the preview player. A second call skips that
	/// part and only clears the search data.
	/// </summary>
	public void HideGrid()
	{
		if(m_Player!=null )
		{
			ObjectPositionData.UnRegistModelPosition(m_RegistPos);	
			m_Player.DestroyPlayerImmediate();
		}
		m_Player = null;
		ClearSearchData();
	}

	/// <summary>
	/// Acts as a toggle. If the item's type is already worn in its slot it is taken off, otherwise
	/// it is put on. Non-equip items skip dressing but still fire the select callback. The
	/// coroutines run on MainCoroutine, so disabling this object does not stop them.
	/// </summary>
	public void OnClickItem(CItemBase itemBase)
	{
		ShowSaveEffect(true);

		CheckIsCompleteGuide(itemBase.ItemInfo);

        if (itemBase.IsEquip())
        {
			if ( InDress( itemBase ) )
			{
				MainCoroutine.mainCoroutine.StartCoroutine( UnDressCloth( itemBase.ItemInfo ) );
			}
			else
			{	
				MainCoroutine.mainCoroutine.StartCoroutine( DressCloth(itemBase.ItemInfo) );
			}
        }
		
		if ( m_SelectItemCallBack != null )
		{
			m_SelectItemCallBack();
		}
	}
	#region MONOBEHAVIOUR
	
	/// <summary>
	/// Registers this object as the handler of every tab before any tab can be clicked.
	/// </summary>
	protected void Awake()
	{
		if(m_FilterItem!=null)
		{
			for(int i=0; i<m_FilterItem.Length;i++)
			{
				m_FilterItem[i].InitHandler(this);
			}
		}
	}

	/// <summary>
	/// Adds the guide listeners, and OnDisable removes exactly the same three so the pair stays
	/// balanced.
	/// </summary>
	protected void OnEnable()
	{
		Messenger<bool>.AddListener("STARSHOWGUIDE_SLIDER", OnShowDragCheck);
		Messenger<int, bool>.AddListener("STARSHOWGUIDE_SHOWPOPULARITY", ShowGuideSprite);
		Messenger.AddListener("NewGuide_ShowGuideArrow", OnHideSignGuideDialog);
	}
	
	protected void OnDisable()
	{
		Messenger<bool>.RemoveListener("STARSHOWGUIDE_SLIDER", OnShowDragCheck);
		Messenger<int, bool>.RemoveListener("STARSHOWGUIDE_SHOWPOPULARITY", ShowGuideSprite);
		Messenger.RemoveListener("NewGuide_ShowGuideArrow", OnHideSignGuideDialog);
	}
	
	#endregion
	/// <summary>
	/// Refreshes the state of the cells already in the grid without rebuilding the item list.
	/// </summary>
	void RefreshGrid()
	{
		m_OverlappedGrid.RefreshState();
	}
	
	/// <summary>
	/// The search UI is created on first use and reused afterward. The handler is set again each
	/// time it opens.
	/// </summary>
	void OnClickSearch()
	{
		if( m_SearchUI==null )
        {
			m_SearchUI = m_UISearch.CreateItemPrefab<SearchUI>();
		}
		if( m_SearchUI != null)
		{
			m_SearchUI.gameObject.SetActive(true);
			m_SearchUI.SetHandler(this);
		}
	}
    /// <summary>
    /// Calls Reposition after showing or hiding tabs so the NGUI grid closes the gaps left by
    /// hidden tabs.
    /// </summary>
    void InitFilterItem(List<ItemBagFilter> fileterList)
	{
		bool isShow = false;
		UI_ItemBagPickFilterItem filterItem = null;
		for( int i=0; i<m_FilterItem.Length; i++)
		{
			filterItem =  m_FilterItem[i];
			if(filterItem != null)
			{
				if( filterItem.Filter == ItemBagFilter.ALL )
				{
					isShow = true;
				}
				else
				{
					isShow = fileterList.Contains( filterItem.Filter );
				}
			}
			m_FilterItem[i].Show(isShow);
		}
		m_Grid.Reposition();
	}
	
	/// <summary>
	/// Puts the player on the UI-only layer before handing it to UIPlayerShow, so it renders
	/// through that camera.
	/// </summary>
	IEnumerator CreatePlayerPhysics()
	{
		IEnumerator itor = m_Player.CreatePhysics( false );
		while( itor.MoveNext() )
		{
			yield return null;
		}
		m_Player.ChangeCurrentLayer( GameLayer.Player_UI_Secnod, GameLayer.NONE );
		m_PlayerShow.CreateUIPlayer(m_Player
		                            ,new CameraLevel(CameraLevel.UIPlayer)
		                            ,GameLayer.Player_UI_Secnod);
		m_Player.CurrentStyle = PlayerStyleType.World;
	}
	
	/// <summary>
	/// Builds an unnamed character with the main player's gender and places it at a freshly
	/// reserved model position.
	/// </summary>
	PlayerBase CreatePlayer( )
	{
		BriefAttr attr = new BriefAttr();
		attr.m_strRoleName = string.Empty;
		attr.m_bIsBoy      = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
		
		PlayerBase player  = PlayerManager.CreateLogic(attr);
		m_RegistPos        = ObjectPositionData.RegistModelPosition();
		player.transform.position = m_RegistPos;

		return player;
	}

	/// <summary>
	/// Checks that the slot is in range before indexing CurrentFittingCloths. A stored value of 0
	/// never counts as dressed, even for an item whose type is 0.
	/// </summary>
	bool InDress( CItemBase itemBase )
	{
		CEquipItem equipItem = (CEquipItem)itemBase;
		ItemCloth_Type partType = (ItemCloth_Type)equipItem.GetClothPos();
		if( IsValidPart(partType) )
		{
			uint dressedItemType = m_Fitting.CurrentFittingCloths[partType];
			if( equipItem != null && dressedItemType != 0 && equipItem.ItemInfo.m_nType == dressedItemType )
			{
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Non-cloth items are ignored. The grid cells are refreshed only after the try-on finishes.
	/// </summary>
	IEnumerator DressCloth( CItemInfo itemInfo )
	{
		if ( itemInfo != null && itemInfo.IsCloth() && itemInfo != null)
		{
			IEnumerator itor = m_Fitting.TryOnCloth( itemInfo );
			while( itor.MoveNext() )
			{
				yield return null;
			}
	
			RefreshGrid();
		}
	}

	/// <summary>
	/// Clothes are taken off only in slots that CommonFunc.InUnequipType allows. The move animation
	/// is then reset from the remaining wing, and the grid is refreshed in either case.
	/// </summary>
	IEnumerator UnDressCloth( CItemInfo itemInfo )
	{
		if( itemInfo != null)
		{
			ItemCloth_Type partType = (ItemCloth_Type)itemInfo.GetClothPos();
			
			if(CommonFunc.InUnequipType(partType))
			{
				IEnumerator itor = m_Fitting.TryOffCloth( itemInfo );
				while( itor.MoveNext() )
				{
					yield return null;
				}
					
				if( m_Player != null && m_Player.RoleStyle != null )
				{
					//恢复成玩家需要着装的动作
					uint wingType = m_Fitting.CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Wing];
					if(wingType != 0)
					{
						m_Player.RoleStyle.ChangeMoveAnimation(wingType, ItemCloth_Type.ItemCloth_Type_Wing);
					}
					else
					{
						m_Player.RoleStyle.ChangeMoveAnimation();
					}
				}
			}
			RefreshGrid();
		}
	}

	/// <summary>
	/// Accepts slot values from 0 up to Max minus 1, so -1 and Max both return false.
	/// </summary>
	bool IsValidPart( ItemCloth_Type clothType )
	{
		if( (int)clothType >-1 && (int)clothType < (int)ItemCloth_Type.ItemCloth_Type_Max )
		{
			//检查穿戴的类型是否是允许穿戴的类型
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// On a New package type, an item whose info is not flagged m_bIsNew prompts the player to
	/// download the package, and a Yes answer starts the download.
	/// </summary>
	void CheckEquipDown(CEquipItem item)
	{
		if (CommonValue.s_PackageType == Package_Type.New&&!item.ItemInfo.m_bIsNew) {
			TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", 
			                                                      string.Empty
			                                                      , CommonValue.PackageSize),
                                OnDownPackageCallBk);
		}
	}
	
	void OnDownPackageCallBk()
	{
		PAutoUpdateLogic.DownloadPackage();
	}

	void ResetFilter( ItemBagFilter filterType, bool bViolent)
	{
		List<CItemBase> filteData = GetFilterItemList(filterType);
		m_OverlappedGrid.RefreshGrid( filteData, this);
	}

	/// <summary>
	/// For ALL, joins the lists of every visible non-ALL tab. Each part is sorted on its own, so
	/// the result stays grouped by tab. Items whose tab is hidden are left out.
	/// </summary>
	List<CItemBase> GetFilterItemList(ItemBagFilter filterType)
	{
		List<CItemBase> lst = new List<CItemBase>();
        if (filterType == ItemBagFilter.ALL)
        {
            UI_ItemBagPickFilterItem filterItem= null;
			for( int i=0; i<m_FilterItem.Length;i++)
			{
				filterItem = m_FilterItem[i];
                if (filterItem.Filter != ItemBagFilter.ALL && filterItem.IsShow)
				{
					lst.AddRange( GetItemList(filterItem.Filter) );
				}
			}
        }
		else
		{
			lst.AddRange( GetItemList(filterType) );
		}
		return lst;
	}

	/// <summary>
	/// Reads m_AllItem, so it needs InitPickGrid to have run first. A fresh CItemBagFilter decides
	/// each item's category, and m_Sort orders the result.
	/// </summary>
	List<CItemBase> GetItemList(ItemBagFilter filterType)
	{
		List<CItemBase> lst = new List<CItemBase>();
		
		CItemBagFilter filter = new CItemBagFilter();
		
		List<CItemBase> listAll = m_AllItem;
		int count = listAll.Count;
		for(int i=0;i<count;i++)
		{
			CItemBase item = listAll[i];
			if(item != null && item.IsValid() && filter.CheckFilter(filterType,item))
			{
				lst.Add(item);
			}
		}
		m_Sort.Sort(lst);
		return lst;
	}

	/// <summary>
	/// Passes the fitting's current slot dictionary to the caller. The PointSaveBtn guide step is
	/// finished even when there is no callback.
	/// </summary>
	void OnClickSave()
	{
		if (m_Fitting != null && m_SaveCallBack != null)
		{
			m_SaveCallBack( m_Fitting.CurrentFittingCloths );
		}

		mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.PointSaveBtn);
	}

	/// <summary>
	/// Turns the drag collider on or off. A drag then calls ChangeScrollBarValue.
	/// </summary>
	void OnShowDragCheck(bool check)
	{
		mDragCheck.SetColliderEnable(check, ChangeScrollBarValue);
	}
    

    #region 趣味赛前 新手引导
    /// <summary>
    /// Shows or hides the guide highlight frame when it exists.
    /// </summary>
    public void ShowGuideSprite(int id, bool isShow)
    {
       if(mStarShouGuideFrame != null) {
            mStarShouGuideFrame.SetActive(isShow);
        }
    }

    /// <summary>
    /// Continues the guide dialog only when the guide data says the ItemBagPick step is next.
    /// </summary>
    void OnHideSignGuideDialog()
    {
        if (mStarShowSignUpGuideMgr != null && StarShowSignInfoData.IsGuideToNext("ItemBagPick"))
        {
            mStarShowSignUpGuideMgr.DialogGuideContinue();
        }
    }
    #endregion

	/// <summary>
	/// Sets the NGUI scroll value to 1, the end of its range, then finishes the slider guide step.
	/// </summary>
	void ChangeScrollBarValue()
	{
		mScrollBar.scrollValue = 1;
		mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.PointSliderBtn);
	}

	/// <summary>
	/// The first matching branch wins. Suits finish SelectJacket, and any slot that is not hair,
	/// body, suit or leg finishes SelectJewelry.
	/// </summary>
	void CheckIsCompleteGuide(CItemInfo itemInfo)
	{
		if (itemInfo != null){
			if(itemInfo.IsItemCloth_Type_Hair()){
				mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.SelectHair);
			}else if(itemInfo.IsItemCloth_Type_Body() || itemInfo.IsItemCloth_Type_Suit()){
				mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.SelectJacket);
			}else if(itemInfo.IsItemCloth_Type_Leg() || itemInfo.IsItemCloth_Type_Suit()){
				mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.SelectPants);
			}else{
				mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.SelectJewelry);
			}
		}
	}

	/// <summary>
	/// Runs only during the SignUp big step. SHOES, HANDWING, TATTOO and ALL finish no step.
	/// </summary>
	void ToNextGuide(ItemBagFilter filter)
	{
		if(StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.SignUp)){
			if(filter == ItemBagFilter.HAIR){
				mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.PointHairBtn);
			}else if(filter == ItemBagFilter.JACKET){
				mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.PointJacketBtn);
			}else if(filter == ItemBagFilter.PANT){
				mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.PointPantsBtn);
			}else if(filter == ItemBagFilter.OTHER){
				mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.PointJewelryBtn);
			}
		}
	}
	
	/// <summary>
	/// Clears the search UI cache, if it was ever created, and the list shared with StarShowUtils.
	/// </summary>
	void ClearSearchData()
	{
		if(m_SearchUI != null){
			m_SearchUI.ClearCacheData();
		}
		StarShowUtils.ClearData ();
	}
}
