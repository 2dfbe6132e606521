using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// 舞团商店: every exchange the server lists (m_ListExchangeInfo), the current filter result in
    /// its default order, and the list the pages read (m_ListSortExchangeList), as LanternShopData
    /// keeps them for the lantern shop.
    /// </summary>
    public class DanceGroupShopData
    {
        public static List<DanceGroupShopExchangeInfo> m_ListExchangeInfo = new List<DanceGroupShopExchangeInfo>();
        public static List<DanceGroupShopExchangeInfo> m_ListSortExchangeList = new List<DanceGroupShopExchangeInfo>();
        private static List<DanceGroupShopExchangeInfo> s_DefaultSortList = new List<DanceGroupShopExchangeInfo>();
        private static Dictionary<GoodsType, List<DanceGroupShopExchangeInfo>> s_DicByGoodsType = new Dictionary<GoodsType, List<DanceGroupShopExchangeInfo>>();

        public static SortType CurSortType { get; set; }

        /// <summary>
        /// True once the server's list has arrived; the window asks for it only before.
        /// </summary>
        public static bool HasInitData { get; private set; }

        public static void RequestData()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_DanceGroupShopGetInfo());
        }

        /// <summary>
        /// The shop's list: grouped by goods type and shown in the server's order.
        /// </summary>
        public static void SerializeShopInfo(List<DanceGroupShopExchangeInfo> exchangeList)
        {
            m_ListExchangeInfo.Clear();
            m_ListExchangeInfo.AddRange(exchangeList);
            s_DicByGoodsType.Clear();
            for (int i = 0; i < m_ListExchangeInfo.Count; i++)
            {
                List<GoodsType> goodsTypes = GoodsCategory.GetTypesByItemInfo(ItemDataMgr.GetByID(m_ListExchangeInfo[i].ExchangeItemId));
                for (int j = 0; j < goodsTypes.Count; j++)
                {
                    List<DanceGroupShopExchangeInfo> typeList = null;
                    if (!s_DicByGoodsType.TryGetValue(goodsTypes[j], out typeList))
                    {
                        typeList = new List<DanceGroupShopExchangeInfo>();
                        s_DicByGoodsType.Add(goodsTypes[j], typeList);
                    }
                    typeList.Add(m_ListExchangeInfo[i]);
                }
            }
            CurSortType = SortType.SortType_Begin;
            SetResultList(m_ListExchangeInfo);
            HasInitData = true;
        }

        /// <summary>
        /// One more exchange made of the entry with this index.
        /// </summary>
        public static void OnExchanged(uint index)
        {
            DanceGroupShopExchangeInfo info = m_ListExchangeInfo.Find(x => x.m_nIndex == index);
            if (info != null)
            {
                info.AlreadyCount++;
            }
        }

        /// <summary>
        /// The server reset the counts of these entries.
        /// </summary>
        public static void ResetItems(uint[] indexArr)
        {
            if (indexArr == null)
            {
                return;
            }
            for (int i = 0; i < m_ListExchangeInfo.Count; i++)
            {
                if (Array.IndexOf(indexArr, m_ListExchangeInfo[i].m_nIndex) >= 0)
                {
                    m_ListExchangeInfo[i].AlreadyCount = 0;
                }
            }
        }

        /// <summary>
        /// A page of the current view; a page past the end gives the last one.
        /// </summary>
        public static List<DanceGroupShopExchangeInfo> GetExchangListBytePage(int page, int count)
        {
            List<DanceGroupShopExchangeInfo> pageList = new List<DanceGroupShopExchangeInfo>();
            int pageCount = Math.Max(1, (m_ListSortExchangeList.Count + count - 1) / count);
            if (page >= pageCount)
            {
                page = pageCount - 1;
            }
            for (int i = page * count; i < page * count + count && i < m_ListSortExchangeList.Count; i++)
            {
                pageList.Add(m_ListSortExchangeList[i]);
            }
            return pageList;
        }

        /// <summary>
        /// The items, the money and the contribution an exchange asks for are all there. Without a
        /// main player the server decides.
        /// </summary>
        public static bool CheckCanExchange(DanceGroupShopExchangeInfo exchangeInfo)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (exchangeInfo == null || player == null || player.RoleItem == null)
            {
                return true;
            }
            for (int i = 0; i < exchangeInfo.m_ListRequestItem.Count; i++)
            {
                if (player.RoleItem.GetAllItemTotalCount(exchangeInfo.m_ListRequestItem[i].m_nItemID) < exchangeInfo.m_ListRequestItem[i].m_nCount)
                {
                    return false;
                }
            }
            if (player.RoleAttr.Pt < exchangeInfo.m_nMBCount || player.RoleAttr.PtBind < exchangeInfo.m_nBindMBCount ||
                player.RoleAttr.Money < exchangeInfo.m_nGoldCoin)
            {
                return false;
            }
            return MyDanceGroupData.m_MyContribution >= exchangeInfo.m_nRequestContribution;
        }

        public static List<DanceGroupShopExchangeInfo> GetGoodsListByTypeArr(GoodsType[] types)
        {
            List<DanceGroupShopExchangeInfo> list = new List<DanceGroupShopExchangeInfo>();
            for (int i = 0; i < types.Length; i++)
            {
                List<DanceGroupShopExchangeInfo> typeList = null;
                if (s_DicByGoodsType.TryGetValue(types[i], out typeList))
                {
                    list.AddRange(typeList);
                }
            }
            return list;
        }

        public static void RefreshSortList(GoodsType[] types)
        {
            SetResultList(GetGoodsListByTypeArr(types));
        }

        public static void RefreshDefaultGoodsList()
        {
            SetResultList(m_ListExchangeInfo);
        }

        /// <summary>
        /// The whole shop's goods of the player's sex whose name holds the text.
        /// </summary>
        public static void RefreshByName(string searchName)
        {
            SetResultList(m_ListExchangeInfo.FindAll(x =>
            {
                CItemInfo itemInfo = ItemDataMgr.GetByID(x.ExchangeItemId);
                return itemInfo != null && MallGenderFilter.IsCurrentSexGood(itemInfo.m_SexNeed) && itemInfo.m_strName.Contains(searchName);
            }));
        }

        /// <summary>
        /// The goods of a type whose cloth has the attribute; none found tells the player so.
        /// </summary>
        public static void RefreshBySearchAttr(GoodsType goodsType, byte nAttr)
        {
            List<DanceGroupShopExchangeInfo> searchList = GetGoodsListByAttr(goodsType, nAttr);
            SetResultList(searchList);
            if (searchList.Count == 0)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_SearchGoods_Null"), null);
            }
        }

        public static bool IsHasAttribute(GoodsType goodsType, byte nAttr)
        {
            return GetGoodsListByAttr(goodsType, nAttr).Count > 0;
        }

        /// <summary>
        /// SortType_Begin gives back the default order; the fashion sorts order the view by fashion
        /// value (down or up), then by index.
        /// </summary>
        public static void SortByType()
        {
            if (CurSortType == SortType.SortType_Begin)
            {
                SetSortList(s_DefaultSortList);
            }
            else if (CurSortType == SortType.SortType_Fashion_Down || CurSortType == SortType.SortType_Fashion_UP)
            {
                m_ListSortExchangeList.Sort(new SortComparer<DanceGroupShopExchangeInfo>(new GetComparable<DanceGroupShopExchangeInfo>[] { GetFashion, GetIndex },
                    new bool[] { CurSortType == SortType.SortType_Fashion_Down, false }));
            }
        }

        /// <summary>
        /// On leaving the character: the list is asked for again.
        /// </summary>
        public static void ClearData()
        {
            m_ListExchangeInfo.Clear();
            m_ListSortExchangeList.Clear();
            s_DefaultSortList.Clear();
            s_DicByGoodsType.Clear();
            CurSortType = SortType.SortType_Begin;
            HasInitData = false;
        }

        private static List<DanceGroupShopExchangeInfo> GetGoodsListByAttr(GoodsType goodsType, byte nAttr)
        {
            return GetGoodsListByTypeArr(new GoodsType[] { goodsType }).FindAll(x =>
            {
                ClothAttributeInfo attr = ItemDataMgr.GetClothAttrById(x.ExchangeItemId);
                return attr != null && attr.m_nAttrID == nAttr;
            });
        }

        private static void SetResultList(List<DanceGroupShopExchangeInfo> list)
        {
            List<DanceGroupShopExchangeInfo> copy = new List<DanceGroupShopExchangeInfo>(list);
            s_DefaultSortList.Clear();
            s_DefaultSortList.AddRange(copy);
            SetSortList(s_DefaultSortList);
        }

        private static void SetSortList(List<DanceGroupShopExchangeInfo> list)
        {
            m_ListSortExchangeList.Clear();
            m_ListSortExchangeList.AddRange(list);
        }

        private static IComparable GetFashion(DanceGroupShopExchangeInfo info)
        {
            return info == null ? 0 : ItemDataMgr.GetFashionValueById(info.ExchangeItemId);
        }

        private static IComparable GetIndex(DanceGroupShopExchangeInfo info)
        {
            return info == null ? 0 : info.m_nIndex;
        }
    }
}
