/*
 * Sorts mall goods into the tabs of the shop screen and gives each tab its title and its filter
 * tags. MallUICategoryInfoFactory maps each registered MallUICategory to an IMallUICategoryInfo.
 * That info's CategoryName is a tips string looked up by key, and its GoodsTypes is the set of
 * GoodsType tags the tab stands for. GoodsCategory does two jobs: it caches shared GoodsType
 * arrays for the tabs that cover several tags, and its static methods derive the tags of one item
 * or MallGood from its flags and its item slot. Tab filters and derived tags use the same
 * GoodsType values, so a tag added on one side needs its counterpart on the other.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Mall {
	/// <summary>
	/// Registry built once per factory instance; every lookup returns the same info object for a
	/// category rather than a new one.
	/// </summary>
	public class MallUICategoryInfoFactory {
		/// <summary>
		/// Keyed by tab; each key holds exactly one info, because Dictionary.Add throws
		/// ArgumentException if a category is registered twice.
		/// </summary>
		Dictionary<MallUICategory,IMallUICategoryInfo> m_DicMallUICategoryInfo = new Dictionary<MallUICategory, IMallUICategoryInfo> ();

		/// <summary>
		/// Fills the map eagerly, so all info objects exist before the first lookup. The child tabs
		/// use their own MallUICategory keys and their own info classes.
		/// </summary>
		public MallUICategoryInfoFactory(){
			m_DicMallUICategoryInfo.Add(MallUICategory.All,new MallUICategoryInfoAll());
			m_DicMallUICategoryInfo.Add(MallUICategory.New,new MallUICategoryInfoNew());
			m_DicMallUICategoryInfo.Add(MallUICategory.Hot,new MallUICategoryInfoHot());
			m_DicMallUICategoryInfo.Add(MallUICategory.Rebate,new MallUICategoryInfoRebate());
			m_DicMallUICategoryInfo.Add(MallUICategory.Gold, new MallUICategoryInfoGold());

			m_DicMallUICategoryInfo.Add(MallUICategory.Cloth,new MallUICategoryInfoCloth());
			m_DicMallUICategoryInfo.Add(MallUICategory.Hair,new MallUICategoryInfoHair());
			m_DicMallUICategoryInfo.Add(MallUICategory.Coat,new MallUICategoryInfoCoat());
			m_DicMallUICategoryInfo.Add(MallUICategory.Pant,new MallUICategoryInfoPant());
			m_DicMallUICategoryInfo.Add(MallUICategory.Shoes,new MallUICategoryInfoShoes());
			m_DicMallUICategoryInfo.Add(MallUICategory.Decs,new MallUICategoryInfoDecs());
			m_DicMallUICategoryInfo.Add(MallUICategory.Badge, new MallUICategoryInfoBadge());
            m_DicMallUICategoryInfo.Add(MallUICategory.Other,new MallUICategoryInfoOther());
            m_DicMallUICategoryInfo.Add(MallUICategory.Wing, new MallUICategoryInfoWing());
            m_DicMallUICategoryInfo.Add(MallUICategory.WeddingRing, new MallUICategoryInfoWeddingRing());
            m_DicMallUICategoryInfo.Add(MallUICategory.Prop,new MallUICategoryInfoProp());
			m_DicMallUICategoryInfo.Add(MallUICategory.Precious,new MallUICategoryInfoPrecious());
            m_DicMallUICategoryInfo.Add(MallUICategory.Tattoo, new MallUICategoryInfoTattoo());
			m_DicMallUICategoryInfo.Add (MallUICategory.Limit,new MallUICategoryInfoLimit());

			m_DicMallUICategoryInfo.Add (MallUICategory.ChildAll,new MallUICategoryInfoChildAll());
			m_DicMallUICategoryInfo.Add(MallUICategory.ChildNew,new MallUICategoryInfoChildNew());
			m_DicMallUICategoryInfo.Add(MallUICategory.ChildHot,new MallUICategoryInfoChildHot());
			m_DicMallUICategoryInfo.Add(MallUICategory.ChildRebate,new MallUICategoryInfoChildRebate());
			// The ChildDeduction tab is served by the child recommend info, which filters on
			// GoodsType.ChildRecommend and shows the coupon label.
			m_DicMallUICategoryInfo.Add(MallUICategory.ChildDeduction,new MallUICategoryInfoChildRecommend());

			m_DicMallUICategoryInfo.Add(MallUICategory.ChildHair,new MallUICategoryInfoChildHair());
			m_DicMallUICategoryInfo.Add(MallUICategory.ChildFace,new MallUICategoryInfoChildFace());
			m_DicMallUICategoryInfo.Add(MallUICategory.ChildCloth,new MallUICategoryInfoChildCloth());
			m_DicMallUICategoryInfo.Add(MallUICategory.ChildOther,new MallUICategoryInfoChildOther());
			m_DicMallUICategoryInfo.Add(MallUICategory.ChildProps,new MallUICategoryInfoChildProps());
			m_DicMallUICategoryInfo.Add (MallUICategory.ChildPrecious,new MallUICategoryInfoChildPrecious());
		}

		/// <summary>
		/// Returns null for a category that was never registered, so callers must check before
		/// reading CategoryName or GoodsTypes.
		/// </summary>
		public IMallUICategoryInfo GetMallUICategoryInfo(MallUICategory category){
			if (m_DicMallUICategoryInfo.ContainsKey (category)) {
				return m_DicMallUICategoryInfo[category];
			}
			return null;
		}

	}

	/// <summary>
	/// Describes the tag set of a multi-type tab. Instances are only created through the lazy
	/// static properties below, and each property shares one instance with all of its callers.
	/// </summary>
	public class GoodsCategory {
		/// <summary>
		/// Tag list chosen by the constructor's switch; it stays null for a category with no case.
		/// </summary>
		private GoodsType[] goodsType;
		/// <summary>
		/// Per-category caches, filled on first access by the matching property and then reused.
		/// </summary>
		private static GoodsCategory all;
		private static GoodsCategory decs;
		private static GoodsCategory cloths;
		private static GoodsCategory props;
		private static GoodsCategory childall;
		private static GoodsCategory precious;
		private static GoodsCategory limit;

		/// <summary>
		/// Builds the tag list for one category. ALL is exactly the union of the DECS, CLOTHS and
		/// PROPS lists, so a tag added to one of those groups must also be added here for the All
		/// tab to cover it.
		/// </summary>
		private GoodsCategory(Category category) {
			switch (category) {
			case Category.ALL:
				goodsType = new GoodsType[] { 
						GoodsType.HANDWING, GoodsType.BADGE, GoodsType.OTHER,
						GoodsType.HAIRSTYLE, GoodsType.JACKET, GoodsType.TROUSERS, GoodsType.SHOES,
						GoodsType.PROPS,
						GoodsType.WEDDINGRING
				};
				break;
			case Category.DECS:
				goodsType = new GoodsType[] { 
					GoodsType.HANDWING, GoodsType.BADGE, GoodsType.OTHER,
					GoodsType.WEDDINGRING
				};
				
				break;
			case Category.CLOTHS:
				goodsType = new GoodsType[] { GoodsType.HAIRSTYLE, GoodsType.JACKET, GoodsType.TROUSERS, GoodsType.SHOES
				};
				break;
			case Category.PROPS:
				goodsType = new GoodsType[] { GoodsType.PROPS
				};
				break;
			case Category.PRECIOUS:
				goodsType = new GoodsType[] { GoodsType.PRECIOUS
				};
				break;
			case Category.LIMIT:
				goodsType = new GoodsType[] { GoodsType.LIMIT
				};
				break;
			// Any category value without a case logs an error and leaves goodsType null, so
			// GoodsTypes on such an instance returns null.
			default:
				Debug.LogError ("Invalid category type.");
				break;
			}
		}

		/// <summary>
		/// Created on first read and cached; later reads return the same object and therefore the
		/// same array.
		/// </summary>
		public static GoodsCategory All
		{
			get {
				if(all == null)
				{
					all = new GoodsCategory(GoodsCategory.Category.ALL);
				}
				return all;
			}
		}

		public static GoodsCategory Decs
		{
			get {
				if(decs == null)
				{
					decs = new GoodsCategory(GoodsCategory.Category.DECS);
				}
				return decs;
			}
		}

		public static GoodsCategory Cloths
		{
			get {
				if(cloths == null)
				{
					cloths = new GoodsCategory(GoodsCategory.Category.CLOTHS);
				}
				return cloths;
			}
		}

		public static GoodsCategory Props
		{
			get {
				if(props == null)
				{
					props = new GoodsCategory(GoodsCategory.Category.PROPS);
				}
				return props;
			}
		}

		public static GoodsCategory Precious
		{
			get {
				if(precious == null)
				{
					precious = new GoodsCategory(GoodsCategory.Category.PRECIOUS);
				}
				return precious;
			}
		}
		public static GoodsCategory Limit
		{
			get {
				if(limit == null)
				{
					limit = new GoodsCategory(GoodsCategory.Category.LIMIT);
				}
				return limit;
			}
		}

		/// <summary>
		/// Hands out the internal array itself, not a copy, so changing its elements changes the
		/// tab filter for every caller that shares this instance.
		/// </summary>
		public GoodsType[] GoodsTypes
		{
			get { return goodsType; }
		}

		/// <summary>
		/// Derives the slot tag of a bare item. A null item or an item that matches no branch
		/// yields an empty list. Unlike GetGoodsTypeList, it adds no HOT, NEW, REBATE or PRECIOUS
		/// tags.
		/// </summary>
		public static List<GoodsType> GetTypesByItemInfo(CItemInfo itemInfo)
		{
			List<GoodsType> list = new List<GoodsType>();
			if (itemInfo == null) {
				return list;
			}

            // Only the first matching branch adds a tag, so an item that passes several checks is
            // tagged only by the earliest one; for example, a hair item that is also expandable
            // gets HAIRSTYLE and not PROPS.
            if (itemInfo.IsItemCloth_Type_Hair())
			{
				list.Add(GoodsType.HAIRSTYLE);
			}
            else if (itemInfo.IsItemCloth_Type_Body() || itemInfo.IsItemCloth_Type_Suit())
			{
				list.Add(GoodsType.JACKET);
			}
			else if (itemInfo.IsItemCloth_Type_Leg())
			{
				list.Add(GoodsType.TROUSERS);
			}
			else if (itemInfo.IsItemCloth_Type_Feet())
			{
				list.Add(GoodsType.SHOES);
			}
			else if (itemInfo.IsItemCloth_Type_Wing() || itemInfo.IsItemCloth_Type_LeftHand() || itemInfo.IsItemCloth_Type_RightHand())
			{
				list.Add(GoodsType.HANDWING);
			}
			else if (itemInfo.IsBadge())
			{
				list.Add(GoodsType.BADGE);
			}
			else if (itemInfo.IsItemCloth_Type_Shoulders() || itemInfo.IsItemCloth_Type_Wrist() || itemInfo.IsItemCloth_Type_Face() ||
                itemInfo.IsItemCapsule_Type_Cap() || itemInfo.IsItemCloth_Type_Facial_Content() || 
                itemInfo.IsItemCloth_Type_Gloves() || itemInfo.IsItemCloth_Type_Hip() || itemInfo.IsItemCloth_Type_Skin() ||
                itemInfo.IsItemCloth_Type_Socks() || itemInfo.IsItemCloth_Type_LegWear())
			{
				list.Add(GoodsType.OTHER);
			}
            else if (itemInfo.IsExpandable())
			{
			    list.Add(GoodsType.PROPS);
			}
			else if (itemInfo.IsWeddingRing())
			{
				list.Add(GoodsType.WEDDINGRING);
		}
		else if (itemInfo.IsVehicle())
		{

			// Vehicles get two tags, OTHER and VEHICLE, so they appear in the Other and Decs tabs
			// as well as wherever VEHICLE is filtered.
			list.Add(GoodsType.OTHER);
            list.Add(GoodsType.VEHICLE);
			
		}
            else if (itemInfo.IsItemCloth_Type_Tattoo())
            {
                // Tattoos carry only TATTOO, which no GoodsCategory list includes, so they are
                // reached only through the Tattoo tab.
                list.Add(GoodsType.TATTOO);
            }
            return list;
        }

		/// <summary>
		/// Derives every tag of a mall good: status tags from its own fields first, then one slot
		/// tag from its item. A null good gives an empty list.
		/// </summary>
		public static List<GoodsType> GetGoodsTypeList(MallGood goods)
		{
			List<GoodsType> list = new List<GoodsType>();
			if(goods == null)
			{
				return list;
			}

			// Precious goods stop here with the single PRECIOUS tag, so they never appear in the
			// Hot, New, Rebate or slot tabs.
			if(goods.IsPrecious)
			{
				list.Add(GoodsType.PRECIOUS);
				return list;
			}

			// Hot and new are independent checks, so a good can carry both tags.
			if(goods.m_nHot > 0)
			{
				list.Add(GoodsType.HOT);
			}
			
			if(goods.m_nIsNew > 0)
			{
				list.Add(GoodsType.NEW);
			}
			
			// A discount below 100 marks a rebate. The recommend check is an else branch, so a
			// discounted good never gets RECOMMEND. For example, m_nDiscount 80 with m_nHot 1 on a
			// jacket gives [HOT, REBATE, JACKET]. With m_nDiscount 100, the matching pay type and
			// m_nRushBuy 1, the good gets RECOMMEND instead.
			if(goods.m_nDiscount < 100)
			{
				list.Add(GoodsType.REBATE);
			}
			else if(goods.m_nPayType == (byte)Pay_Type.MBbindAndGlodCoinPencent && goods.m_nRushBuy > 0)
			{
				list.Add(GoodsType.RECOMMEND);

			}
			
			// Slot tags are added only when IsValid() returns true. The chain repeats
			// GetTypesByItemInfo branch for branch, so the two must be changed together to keep a
			// good and its bare item tagged alike.
			if(goods.IsValid())
			{
                if (goods.m_ItemInfo.IsItemCloth_Type_Hair())
				{
					list.Add(GoodsType.HAIRSTYLE);
				}
                else if (goods.m_ItemInfo.IsItemCloth_Type_Body() || goods.m_ItemInfo.IsItemCloth_Type_Suit())
				{
					list.Add(GoodsType.JACKET);
				}
				else if (goods.m_ItemInfo.IsItemCloth_Type_Leg())
				{
					list.Add(GoodsType.TROUSERS);
				}
				else if (goods.m_ItemInfo.IsItemCloth_Type_Feet())
				{
					list.Add(GoodsType.SHOES);
				}
				else if (goods.m_ItemInfo.IsItemCloth_Type_Wing() || goods.m_ItemInfo.IsItemCloth_Type_LeftHand() || goods.m_ItemInfo.IsItemCloth_Type_RightHand())
				{
					list.Add(GoodsType.HANDWING);
				}
				else if (goods.m_ItemInfo.IsBadge())
				{
					list.Add(GoodsType.BADGE);
				}
                else if (goods.m_ItemInfo.IsItemCloth_Type_Shoulders() || goods.m_ItemInfo.IsItemCloth_Type_Wrist() ||
					goods.m_ItemInfo.IsItemCloth_Type_Face() || goods.m_ItemInfo.IsItemCapsule_Type_Cap() ||
					goods.m_ItemInfo.IsItemCloth_Type_Facial_Content() || goods.m_ItemInfo.IsItemCloth_Type_Gloves() ||
					goods.m_ItemInfo.IsItemCloth_Type_Hip() || goods.m_ItemInfo.IsItemCloth_Type_Skin() ||
                    goods.m_ItemInfo.IsItemCloth_Type_Socks() || goods.m_ItemInfo.IsItemCloth_Type_LegWear())
				{
					list.Add(GoodsType.OTHER);
				}
                else if (goods.m_ItemInfo.IsExpandable())
				{
				    list.Add(GoodsType.PROPS);
				}
				else if (goods.m_ItemInfo.IsWeddingRing())
				{
					list.Add(GoodsType.WEDDINGRING);
				}
				else if (goods.m_ItemInfo.IsVehicle())
				{

					list.Add(GoodsType.OTHER);
                    list.Add(GoodsType.VEHICLE);
					
				}
                else if (goods.m_ItemInfo.IsItemCloth_Type_Tattoo())
                {
                    list.Add(GoodsType.TATTOO);
                }
            }
			
			return list;
		}
		
		/// <summary>
		/// Derives the tags for the child mall. Every non-null good gets ChildAll first, whatever
		/// its other fields hold.
		/// </summary>
		public static List<GoodsType> GetChildTypeList(MallGood goods)
		{
			List<GoodsType> list = new List<GoodsType>();
			if(goods == null)
			{
				return list;
			}
			
			list.Add(GoodsType.ChildAll);
			
			
			// A precious good returns [ChildAll, PRECIOUS] and skips all child flag and slot
			// checks.
			if(goods.IsPrecious)
			{
				list.Add(GoodsType.PRECIOUS);
				return list;
			}
			
			// A good without the child data flag stays at [ChildAll] only.
			if(goods.m_nIsChildData > 0)
			{
				if(goods.m_nHot > 0)
				{
					list.Add(GoodsType.ChildHot);
				}
				
				if(goods.m_nIsNew > 0)
				{
					list.Add(GoodsType.ChildNew);
				}
				
				// Same rebate-over-recommend rule as the adult list: a discount below 100 blocks
				// ChildRecommend.
				if(goods.m_nDiscount < 100)
				{
					list.Add(GoodsType.ChildRebate);
				}
				else if(goods.m_nPayType == (byte)Pay_Type.MBbindAndGlodCoinPencent && goods.m_nRushBuy > 0)
				{
					list.Add(GoodsType.ChildRecommend);	

				}
				
				CItemInfo info = goods.m_ItemInfo;
				if (info != null)
				{
					// The slot checks are a first-match chain and add at most one of ChildHair,
					// ChildFace, ChildCloth or ChildOther.
					if (info.IsChildCloth_Type_Hair())
					{
						list.Add(GoodsType.ChildHair);
					}
					else if (info.IsChildCloth_Type_Face())
					{
						list.Add(GoodsType.ChildFace);
					}
					else if (info.IsChildCloth_Type_Suit())
					{
						list.Add(GoodsType.ChildCloth);
					}
					else if (info.IsChildCloth_Type_RightHand() || info.IsChildCloth_Type_Skin())
					{
						list.Add(GoodsType.ChildOther);
					}
					// The props check stands outside that chain, so a good can carry both a slot
					// tag and ChildProps; for example, a child hair item that is also a child prop
					// gives [ChildAll, ChildHair, ChildProps] plus any status tags.
					if (info.IsChildProps())
					{
						list.Add(GoodsType.ChildProps);
					}					
				}
			}
			return list;
		}
		/// <summary>
		/// Byte-backed selector, used only inside GoodsCategory to choose the constructor's tag
		/// list.
		/// </summary>
		enum Category : byte {
			ALL = 0, DECS, CLOTHS, PROPS, PRECIOUS,LIMIT, CHILDPROPS
		}
	}

	/// <summary>
	/// The All tab reuses the cached ALL tag list, so it covers the decoration, clothing and prop
	/// groups together.
	/// </summary>
	class MallUICategoryInfoAll : IMallUICategoryInfo
	{
		public MallUICategoryInfoAll ()
		{
		}

		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_All");}
		}

		/// <summary>
		/// Returns the shared array from GoodsCategory.All, not a copy.
		/// </summary>
		public GoodsType[] GoodsTypes{
			get{return GoodsCategory.All.GoodsTypes;}
		}
	}
	
	class MallUICategoryInfoNew : IMallUICategoryInfo
	{
		public MallUICategoryInfoNew ()
		{
		}

		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_New");}
		}

		public GoodsType[] GoodsTypes{
			// Builds a new one-element array on every read, so callers may change it without
			// affecting other callers.
			get{return new GoodsType[]{GoodsType.NEW};}
		}
	}
	
	class MallUICategoryInfoHot : IMallUICategoryInfo
	{
		public MallUICategoryInfoHot ()
		{
		}

		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Hot");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.HOT};}
		}
	}
	
	class MallUICategoryInfoRebate : IMallUICategoryInfo
	{
		public MallUICategoryInfoRebate ()
		{
		}

		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Rebate");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.REBATE};}
		}
	}

	/// <summary>
	/// The Gold tab filters on RECOMMEND tags, which GetGoodsTypeList gives to undiscounted goods
	/// with the matching pay type and a positive rush-buy value.
	/// </summary>
	class MallUICategoryInfoGold : IMallUICategoryInfo
	{
		public MallUICategoryInfoGold ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Coupon");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.RECOMMEND};}
		}
	}
	
	/// <summary>
	/// Covers the four clothing slot tags through the shared CLOTHS list.
	/// </summary>
	class MallUICategoryInfoCloth : IMallUICategoryInfo
	{
		public MallUICategoryInfoCloth ()
		{
		}
		
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Cloths");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return GoodsCategory.Cloths.GoodsTypes;}
		}
	}
	
	class MallUICategoryInfoHair : IMallUICategoryInfo
	{
		public MallUICategoryInfoHair ()
		{
		}
		
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Hair");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.HAIRSTYLE};}
		}
	}
	
	class MallUICategoryInfoCoat : IMallUICategoryInfo
	{
		public MallUICategoryInfoCoat ()
		{
		}
		
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Coat");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.JACKET};}
		}
	}
	
	class MallUICategoryInfoPant : IMallUICategoryInfo
	{
		public MallUICategoryInfoPant ()
		{
		}
		
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Trouser");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.TROUSERS};}
		}
	}
	
	class MallUICategoryInfoShoes : IMallUICategoryInfo
	{
		public MallUICategoryInfoShoes ()
		{
		}
		
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Shoes");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.SHOES};}
		}
	}
	
	/// <summary>
	/// Covers wings and hand items, badges, other accessories and wedding rings through the shared
	/// DECS list.
	/// </summary>
	class MallUICategoryInfoDecs : IMallUICategoryInfo
	{
		public MallUICategoryInfoDecs ()
		{
		}
		
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Decs");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return GoodsCategory.Decs.GoodsTypes;}
		}
	}

	class MallUICategoryInfoBadge : IMallUICategoryInfo
	{
		public MallUICategoryInfoBadge ()
		{
		}

		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Badge");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.BADGE};}
		}
	}
	
	class MallUICategoryInfoOther : IMallUICategoryInfo
	{
		public MallUICategoryInfoOther ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Other");}
		}

		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.OTHER};}
		}
	}
	
	/// <summary>
	/// Filters on HANDWING, which GetTypesByItemInfo also gives to left-hand and right-hand items,
	/// so those show up here as well.
	/// </summary>
	class MallUICategoryInfoWing : IMallUICategoryInfo
	{
		public MallUICategoryInfoWing ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Wing");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.HANDWING};}
		}
	}
	
	class MallUICategoryInfoWeddingRing : IMallUICategoryInfo
	{
		public MallUICategoryInfoWeddingRing ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_BadgeRing");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.WEDDINGRING};}
		}
	}

	/// <summary>
	/// Uses the shared PROPS list, whose only tag is the one given to expandable items.
	/// </summary>
	class MallUICategoryInfoProp : IMallUICategoryInfo
	{
		public MallUICategoryInfoProp ()
		{
		}

		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Props");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return GoodsCategory.Props.GoodsTypes;}
		}
	}

	/// <summary>
	/// Matches goods flagged IsPrecious, which the tag methods mark with PRECIOUS alone.
	/// </summary>
	class MallUICategoryInfoPrecious : IMallUICategoryInfo
	{
		public MallUICategoryInfoPrecious ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Precious");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return GoodsCategory.Precious.GoodsTypes;}
		}
	}

    class MallUICategoryInfoTattoo : IMallUICategoryInfo
    {
        public MallUICategoryInfoTattoo()
        {
        }

        public string CategoryName
        {
            get { return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Tattoo"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.TATTOO }; }
        }
    }

	/// <summary>
	/// Reads its single LIMIT tag from the shared cached list rather than building a new array each
	/// time.
	/// </summary>
	class MallUICategoryInfoLimit:IMallUICategoryInfo
	{
		public MallUICategoryInfoLimit ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Limit");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return GoodsCategory.Limit.GoodsTypes;}
		}

	}

	/// <summary>
	/// The child tabs reuse the adult tip keys for their titles but filter only on the Child tag
	/// values.
	/// </summary>
	class MallUICategoryInfoChildAll : IMallUICategoryInfo
	{
		public MallUICategoryInfoChildAll ()
		{
		}
		
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_All");}
		}
		
		/// <summary>
		/// ChildAll is given to every non-null good by GetChildTypeList, including precious goods
		/// and goods without the child data flag.
		/// </summary>
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.ChildAll};}
		}
	}
	
	class MallUICategoryInfoChildNew : IMallUICategoryInfo
	{
		public MallUICategoryInfoChildNew ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_New");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.ChildNew};}
		}
	}
	
	class MallUICategoryInfoChildHot : IMallUICategoryInfo
	{
		public MallUICategoryInfoChildHot ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Hot");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.ChildHot};}
		}
	}
	
	class MallUICategoryInfoChildRebate : IMallUICategoryInfo
	{
		public MallUICategoryInfoChildRebate ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Rebate");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.ChildRebate};}
		}
	}
	
	/// <summary>
	/// Shares the coupon title with the Gold tab but matches the ChildRecommend tag instead of
	/// RECOMMEND.
	/// </summary>
	class MallUICategoryInfoChildRecommend : IMallUICategoryInfo
	{
		public MallUICategoryInfoChildRecommend ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Coupon");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.ChildRecommend};}
		}
	}
	
	class MallUICategoryInfoChildHair : IMallUICategoryInfo
	{
		public MallUICategoryInfoChildHair ()
		{
		}
		
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Hair");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.ChildHair};}
		}
	}
	
	class MallUICategoryInfoChildFace : IMallUICategoryInfo
	{
		public MallUICategoryInfoChildFace ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Face");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.ChildFace};}
		}
	}
	
	class MallUICategoryInfoChildCloth : IMallUICategoryInfo
	{
		public MallUICategoryInfoChildCloth ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Cloths");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.ChildCloth};}
		}
	}
	
	/// <summary>
	/// Titled with the Decs tip key. It matches goods that GetChildTypeList tags ChildOther,
	/// meaning child right-hand or child skin items.
	/// </summary>
	class MallUICategoryInfoChildOther : IMallUICategoryInfo
	{
		public MallUICategoryInfoChildOther ()
		{
		}
		
		public string CategoryName {
			get{return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Decs");}
		}
		
		public GoodsType[] GoodsTypes{
			get{return new GoodsType[]{GoodsType.ChildOther};}
		}
	}
}
