/*
 * Static helpers for the mall screens: they group priced variants of goods by item type, work out
 * discounts and price splits, choose tag and VIP-level sprites, and turn goods into network
 * messages. AddGood and CreateTypeGoodMap build a two-level map from item type to an inner map
 * keyed by a byte slot. GetFirstGood, IsSameGood, IsGoodMapContainItem, GetIndexMapFromTypeMap and
 * OnDesire read that map. TransGoodToPeddle converts one good into the PeddleGood that OnBuy,
 * OnRenew and SendGood attach to outgoing messages, using GetMallGoodRebate for discounts. For
 * non-equipment goods outside pay type 2 it sends TotalPrice, which GetPatchPrice writes, so
 * GetPatchPrice must run on that good first for the sent cost to match the chosen quantity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.VIP;
using static PrideLor.Client.Data.StaticData;

public class MallUtil
{
	/// <summary>
	/// Five labels for equipment, in slot order: 1, 7 and 30 followed by the day text, then the
	/// forever text, then the experience text. GetStrSelIndex indexes this list directly with
	/// m_nIndexInMap, so valid equipment indexes are 0 to 4.
	/// </summary>
	private static List<string> numsLabelEquip = new List<string>();

	/// <summary>
	/// Four quantity labels (1, 5, 10 and 20 followed by the unit text) offered for non-equipment
	/// goods by GetNumsLabel.
	/// </summary>
	private static List<string> numsLabelNone = new List<string>();

	/// <summary>
	/// Unit suffix, appended after a quantity by GetStrSelIndex and by the entries of
	/// numsLabelNone.
	/// </summary>
	private static string numsLabel = null;
	/// <summary>
	/// Runs once, on first use of MallUtil, so all three label fields hold whatever SystemTips
	/// returned at that moment and are not rebuilt afterwards.
	/// </summary>
	static MallUtil()
	{
		numsLabelEquip.Add("1" + SystemTips.GetTipsContent("ItemBag_Day"));
		numsLabelEquip.Add("7" + SystemTips.GetTipsContent("ItemBag_Day"));
		numsLabelEquip.Add("30" + SystemTips.GetTipsContent("ItemBag_Day"));
		numsLabelEquip.Add(SystemTips.GetTipsContent("ItemBag_Forever"));
		numsLabelEquip.Add(SystemTips.GetTipsContent("ItemBag_Experience"));
		numsLabel = SystemTips.GetTipsContent("ItemBag_Unit");
		numsLabelNone.Add("1" + numsLabel);
		numsLabelNone.Add("5" + numsLabel);
		numsLabelNone.Add("10" + numsLabel);
		numsLabelNone.Add("20" + numsLabel);
	}
	
	/// <summary>
	/// Returns a percentage of full price, where 100 means no discount; callers multiply by it and
	/// divide by 100. Ask-for requests always get 100. A VIP good gets its m_nDiscount only if the
	/// player's VIP info exists, is valid and its level is at least the good's required level
	/// m_nIsVip. A non-VIP good gets m_nDiscount only when IsRebate accepts it (1 to 99). Example:
	/// non-VIP good with m_nDiscount 80 returns 80, and a price of 250 becomes 200.
	/// </summary>
	public static byte GetMallGoodRebate(MallGood mallGood, bool isAskFor)
	{
		byte discount = 100;
		if (isAskFor)
		{
			return discount;
		}

		if (null != mallGood)
		{
			if (mallGood.IsVip)
			{
				CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
				if (null != vipInfo &&
					vipInfo.m_bValid &&
					vipInfo.m_nLevel >= mallGood.m_nIsVip)
				{
					// The VIP path takes m_nDiscount as it is, with no 1 to 99 range check like
					// the one used on the non-VIP path.
					discount = mallGood.m_nDiscount;
				}
			}
			else
			{
				if (IsRebate(mallGood))
				{
					discount = mallGood.m_nDiscount;
				}
			}
		}
		return discount;
	}

	/// <summary>
	/// Returns a fresh list copied from the static labels, so callers may change it without
	/// touching the shared lists; a null good gives an empty list.
	/// </summary>
	public static List<string> GetNumsLabel(MallGood goods)
	{
		List<string> nums = new List<string>();
		if (null != goods)
		{
			if (goods.m_ItemInfo.IsEquip())
			{
				int len = numsLabelEquip.Count;
				for (int i = 0; i < len; ++i)
				{
					nums.Add(numsLabelEquip[i]);
				}
			}
			else
			{
				int len = numsLabelNone.Count;
				for (int i = 0; i < len; ++i)
				{
					nums.Add(numsLabelNone[i]);
				}
			}

		}		
		return nums;
	}

	public static string GetStrSelIndex(MallGood goods)
	{
		if (null != goods)
		{
			if (goods.m_ItemInfo.IsEquip())
			{
				// For equipment, m_nIndexInMap selects a duration label, e.g. index 1 gives the
				// 7-day label.
				return numsLabelEquip[(int)goods.m_nIndexInMap];
			}
			else
			{
				// For other goods the index is printed as a number, e.g. 5 becomes "5" followed by
				// the unit text.
				return goods.m_nIndexInMap + numsLabel;
			}

		}
		return string.Empty;
	}
	
	/// <summary>
	/// Adds a new inner slot map for the good's type to aTypeGoodMap and returns true, or returns
	/// false for a null argument, type 0, a good still invalid after lookup, or a type already
	/// present. Goods of an existing type are not merged in. An equipment good with no positive
	/// price still adds an empty inner map and returns true.
	/// </summary>
	public static bool AddGood(XQHashtable aTypeGoodMap, MallGood aGood)
	{
		if (null == aTypeGoodMap || null == aGood || 0 == aGood.m_nType)
		{
			return false;
		}
		// Fills a missing m_ItemInfo from the item table by type, then checks validity again.
		if (!aGood.IsValid())
		{
			CItemInfo itemInfo = ItemDataMgr.GetByID(aGood.m_nType);
			if (null != itemInfo)
			{
				aGood.m_ItemInfo = itemInfo;
			}
		}
		if (!aGood.IsValid())
		{
			return false;
		}

		// The inner map is keyed by byte slot: 0 to 3 for equipment price tiers, 5 for a
		// non-equipment good.
		if (!aTypeGoodMap.Contains(aGood.m_nType))
		{
			XQHashtable aGoodMap = new XQHashtable();
			if (null != aGoodMap)
			{
				if (null != aGood.m_ItemInfo)
				{
					if (aGood.m_ItemInfo.IsEquip())
					{
						// Slot 0 stores the passed object itself, not a copy, so later edits to
						// aGood (for example TransGoodToPeddle changing m_nIndexInMap) also change
						// this map entry.
						aGood.m_nIndexInMap = 0;
						if (aGood.m_nPrice > 0)
						{
							aGoodMap.Add((byte)0, aGood);
						}
						// Each further tier is a clone whose m_nPrice is replaced by that tier's
						// price, so every slot reads its own price from m_nPrice. Example:
						// m_nPrice1 = 300 gives slot 1 a clone with m_nPrice 300 and m_nIndexInMap
						// 1.
						if (aGood.m_nPrice1 > 0)
						{
							MallGood good = aGood.Clone();
							if (null != good)
							{
								good.m_nIndexInMap = 1;
								good.m_nPrice = good.m_nPrice1;
								aGoodMap.Add((byte)1, good);
							}
						}
						if (aGood.m_nPrice2 > 0)
						{
							MallGood good = aGood.Clone();
							if (null != good)
							{
								good.m_nIndexInMap = 2;
								good.m_nPrice = aGood.m_nPrice2;
								aGoodMap.Add((byte)2, good);
							}
						}
						if (aGood.m_nPrice3 > 0)
						{
							MallGood good = aGood.Clone();
							if (null != good)
							{
								good.m_nIndexInMap = 3;
								good.m_nPrice = aGood.m_nPrice3;
								aGoodMap.Add((byte)3, good);
							}
						}
					}
					else
					{
						// A non-equipment good gets one clone under key 5, priced at the unit cost
						// m_nCost, with index 1 used as the default quantity.
						MallGood good = aGood.Clone();
						if (null != good)
						{
							good.m_nIndexInMap = 1;
							good.m_nPrice = aGood.m_nCost;
							aGoodMap.Add((byte)5, good);
						}
					}
				}
				aTypeGoodMap.Add(aGood.m_nType, aGoodMap);

				return true;
			}
		}
		return false;
	}
 
	/// <summary>
	/// Returns the first entry, in the map's key enumeration order, that is valid and has a
	/// positive m_nPrice, or null. Keys are read as bytes, matching the slot keys AddGood writes.
	/// </summary>
	public static MallGood GetFirstGood(XQHashtable aIndexGoodMap)
	{
		if (null != aIndexGoodMap && aIndexGoodMap.Count > 0)
		{
			foreach (byte aIndex in aIndexGoodMap.Keys)
			{
				MallGood aGood = (MallGood)aIndexGoodMap[aIndex];
				if (null != aGood && aGood.IsValid() && aGood.m_nPrice > 0)
				{
					return aGood;
				}
			}
		}
		return null;
	}

    /// <summary>
    /// Groups every good of aGoodMap (keyed by id) into a new type map through AddGood. Returns
    /// null for a null or empty input.
    /// </summary>
    public static XQHashtable CreateTypeGoodMap(XQHashtable aGoodMap, ref uint nType)
    {
        if (null != aGoodMap && aGoodMap.Count > 0)
		{
            XQHashtable aTypeGoodMap = new XQHashtable();
            if (null != aTypeGoodMap)
			{
                foreach (uint aId in aGoodMap.Keys)
                {
                    MallGood aGood = (MallGood)aGoodMap[aId];
                    MallUtil.AddGood(aTypeGoodMap, aGood);
                    // nType is overwritten on each pass, so it ends with the type of the last good
                    // enumerated, or 0 if that entry was null.
                    nType = null != aGood ? aGood.m_nType : 0;
                }
                return aTypeGoodMap;
			}
		}
        return null;
    }

	/// <summary>
	/// Builds the purchase entry for one good, or returns null for a null or invalid good. Pay type
	/// 2 sends undiscounted prices. Other pay types apply GetMallGoodRebate with a floor. For
	/// equipment, m_nIndexInMap picks the price tier. For other goods it is the quantity, forced to
	/// at least 1 and written back to the good.
	/// </summary>
	public static PeddleGood TransGoodToPeddle(MallGood aGood, bool isAskFor)
	{
		if (null != aGood && aGood.IsValid())
		{
			PeddleGood aPeddleGood = new PeddleGood();
            if (null != aPeddleGood)
			{
                aPeddleGood.m_nType = aGood.m_nType;
                aPeddleGood.m_nPayType = aGood.m_nPayType;
                if (aPeddleGood.m_nPayType == 2)
                {
                    if (aGood.m_ItemInfo.IsEquip())
                    {
                        aPeddleGood.m_nSelIndex = aGood.m_nIndexInMap;
                        if (aPeddleGood.m_nSelIndex == 1)
                        {
                            aPeddleGood.m_nCost = aGood.m_nPrice1;
                        }
                        else if (aPeddleGood.m_nSelIndex == 2)
                        {
                            aPeddleGood.m_nCost = aGood.m_nPrice2;
                        }
                        else if (aPeddleGood.m_nSelIndex == 3)
                        {
                            aPeddleGood.m_nCost = aGood.m_nPrice3;
                        }
                        else if (aPeddleGood.m_nSelIndex == 1000)
                        {
                            // Selection index 1000 gives a cost of 0 in both pay branches.
                            aPeddleGood.m_nCost = 0;
                        }
                        else
                        {
                            aPeddleGood.m_nCost = aGood.m_nPrice;
                        }
                    }
                    else
                    {
                        // Example: m_nIndexInMap 0 and m_nCost 30 become quantity 1 and cost 30,
                        // while quantity 5 gives 150.
                        aGood.m_nIndexInMap = Math.Max(aGood.m_nIndexInMap, 1);
                        aPeddleGood.m_nSelIndex = aGood.m_nIndexInMap;
                        aPeddleGood.m_nCost = aGood.m_nCost * aGood.m_nIndexInMap;
                    }
                }
                else
                {
                    if (aGood.m_ItemInfo.IsEquip())
                    {
                        aPeddleGood.m_nSelIndex = aGood.m_nIndexInMap;
                        if (aPeddleGood.m_nSelIndex == 1)
                        {
                            // Example: m_nPrice1 = 250 with rebate 80 gives 250 * 80 / 100.0 =
                            // 200.
                            aPeddleGood.m_nCost = (uint)Mathf.FloorToInt(
                                            (aGood.m_nPrice1 * GetMallGoodRebate(aGood, isAskFor)) / 100.0f);
                        }
                        else if (aPeddleGood.m_nSelIndex == 2)
                        {
                            aPeddleGood.m_nCost = (uint)Mathf.FloorToInt(
                                            (aGood.m_nPrice2 * GetMallGoodRebate(aGood, isAskFor)) / 100.0f);
                        }
                        else if (aPeddleGood.m_nSelIndex == 3)
                        {
                            aPeddleGood.m_nCost = (uint)Mathf.FloorToInt(
                                            (aGood.m_nPrice3 * GetMallGoodRebate(aGood, isAskFor)) / 100.0f);
                        }
                        else if (aPeddleGood.m_nSelIndex == 1000)
                        {
                            aPeddleGood.m_nCost = 0;
                        }
                        else
                        {
                            aPeddleGood.m_nCost = (uint)Mathf.FloorToInt(
                                            (aGood.m_nPrice * GetMallGoodRebate(aGood, isAskFor)) / 100.0f);
                        }
                    }
                    else
                    {
                        aGood.m_nIndexInMap = Math.Max(aGood.m_nIndexInMap, 1);
                        aPeddleGood.m_nSelIndex = aGood.m_nIndexInMap;
                        // Outside ask-for, the cost comes from TotalPrice, the quantity-and-tier
                        // total last stored by GetPatchPrice, not from m_nCost times the quantity.
                        aPeddleGood.m_nCost = isAskFor ? (aGood.m_nCost * aGood.m_nIndexInMap) : aGood.TotalPrice;
                    }
                }
                
				aPeddleGood.m_bUseCoupon = aGood.m_bUseCoupon;

                return aPeddleGood;
			}
		}
		return null;
	}

	/// <summary>
	/// Sends one request for all listed types; an empty list sends nothing. The list is read
	/// without a null check, so callers pass a non-null list.
	/// </summary>
	public static void RequestSomeGoods(List<uint> aListType)
    {
        GameMsg_C2S_MallSomeGoods aMsg = new GameMsg_C2S_MallSomeGoods();
        if (null != aMsg && aListType.Count > 0)
        {
            aMsg.aListType = aListType;
            NetworkMgr.SendMsg(aMsg);
        }
    }

	/// <summary>
	/// Sends every selected good, converted at full pay (isAskFor false), and returns true; a null
	/// bill or an empty selection sends nothing and returns false.
	/// </summary>
	public static bool OnBuy(GoodsBill aBill, byte nBuyFromType)
	{
		if (null != aBill && null != aBill.m_aSelGoodMap && aBill.m_aSelGoodMap.Count > 0)
        {
            GameMsg_C2S_MallBuy aMsg = new GameMsg_C2S_MallBuy();
            if (null != aMsg)
            {
                aMsg.nBuyFromType = nBuyFromType;

                foreach (uint aId in aBill.m_aSelGoodMap.Keys)
                {
                    MallGood aGood = (MallGood)aBill.m_aSelGoodMap[aId];
                    aMsg.AddGood(MallUtil.TransGoodToPeddle(aGood, false));
                }

                NetworkMgr.SendMsg(aMsg);

                // Waiting starts only after the message is sent, and only the buy-result reply is
                // awaited.
                MsgWaitMgr.StartWaiting(new GameMsgType[]{GameMsgType.MSG_S2C_MALL_BUYRESULT});
                return true;
            }
        }
		return false;
	}

	/// <summary>
	/// Same conversion as OnBuy, plus the target column and index; nbFirstUseChange is always sent
	/// as 1. Unlike OnBuy, it starts no wait for a reply.
	/// </summary>
	public static bool OnRenew(GoodsBill aBill, ushort nColumn, ushort nIndex)
	{
		if (null != aBill && null != aBill.m_aSelGoodMap && aBill.m_aSelGoodMap.Count > 0)
        {
            GameMsg_C2S_MallRenewItem aMsg = new GameMsg_C2S_MallRenewItem();
            if (null != aMsg)
            {
                aMsg.nColumn = nColumn;
                aMsg.nIndex = nIndex;
                aMsg.nbFirstUseChange = (byte)1;

                foreach (uint aId in aBill.m_aSelGoodMap.Keys)
                {
                    MallGood aGood = (MallGood)aBill.m_aSelGoodMap[aId];
                    aMsg.AddGood(MallUtil.TransGoodToPeddle(aGood, false));
                }

                NetworkMgr.SendMsg(aMsg);
                return true;
            }
        }
		return false;
	}
	
	/// <summary>
	/// Requires a positive destination role id and a valid good, and sends that single good
	/// converted at full pay with the attached text.
	/// </summary>
	public static bool SendGood(SendGoodInfo aSendGoodInfo)
	{
        if (null != aSendGoodInfo && aSendGoodInfo.m_nDestRoleID > 0)
		{
            MallGood aGood = aSendGoodInfo.aGood;
            if (null != aGood && aGood.IsValid())
            {
                GameMsg_C2S_MallSend aMsg = new GameMsg_C2S_MallSend();
                if (null != aMsg)
                {
                    aMsg.nDestRoleID = aSendGoodInfo.m_nDestRoleID;
                    aMsg.AddGood(MallUtil.TransGoodToPeddle(aGood, false));
                    aMsg.strInfo = aSendGoodInfo.strInfo;
                    NetworkMgr.SendMsg(aMsg);
                    return true;
                }
            }
        }
		return false;
	}

    /// <summary>
    /// Sends only the good's type and its m_nIndexInMap, not a priced entry. Unlike SendGood, it
    /// does not check the destination role id.
    /// </summary>
    public static bool AskForGood(AskForGoodInfo aAskForGoodInfo)
    {
        if (null != aAskForGoodInfo)
        {
            MallGood aGood = aAskForGoodInfo.aGood;
            if (null != aGood && aGood.IsValid())
            {
                GameMsg_C2S_MallAskFor aMsg = new GameMsg_C2S_MallAskFor();
                if (null != aMsg)
                {
                    aMsg.nDestRoleID = aAskForGoodInfo.m_nDestRoleID;
                    aMsg.nSelGoodType = aGood.m_nType;
                    aMsg.nSelIndex = aGood.m_nIndexInMap;
                    aMsg.strInfo = aAskForGoodInfo.strInfo;

                    NetworkMgr.SendMsg(aMsg);
                    return true;
                }
            }
        }
		return false;
    }

    //The first valid good of the index map is sent as the desired item
    public static bool OnDesire(XQHashtable aIndexGoodMap)
    {
        if (null != aIndexGoodMap)
        {
            MallGood aFirstGood = GetFirstGood(aIndexGoodMap);
            if (null != aFirstGood && aFirstGood.IsValid())
            {
                GameMsg_C2S_MallDesire aMsg = new GameMsg_C2S_MallDesire();
                if (null != aMsg)
                {
                    aMsg.nTypeID = aFirstGood.m_nType;
                    NetworkMgr.SendMsg(aMsg);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Matches on type alone, so entries with zero price or that fail IsValid still count; type 0
    /// always gives false.
    /// </summary>
    public static bool IsGoodMapContainItem(XQHashtable aIndexGoodMap, uint nItemType)
    {
        if (null != aIndexGoodMap && aIndexGoodMap.Count > 0 && nItemType > 0)
        {
            foreach (byte aIndex in aIndexGoodMap.Keys)
            {
                MallGood aGood = (MallGood)aIndexGoodMap[aIndex];
                if (null != aGood && aGood.m_nType == nItemType)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Compares the types of the first priced entries of the two maps; returns false if either map
    /// is empty or has no such entry.
    /// </summary>
    public static bool IsSameGood(XQHashtable aIndexGoodMap, XQHashtable aIndexGoodMap2)
    {
        if (null != aIndexGoodMap && 0 < aIndexGoodMap.Count && null != aIndexGoodMap2 && 0 < aIndexGoodMap2.Count)
        {
            MallGood aFirstGood = MallUtil.GetFirstGood(aIndexGoodMap);
            MallGood aFirstGood2 = MallUtil.GetFirstGood(aIndexGoodMap2);
            if (null != aFirstGood && null != aFirstGood2 && aFirstGood.m_nType == aFirstGood2.m_nType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans every inner map and returns the first one holding a good of the given type, or null if
    /// none does.
    /// </summary>
    public static XQHashtable GetIndexMapFromTypeMap(XQHashtable aTypeGoodMap, uint nItemType)
    {
        if (null != aTypeGoodMap && aTypeGoodMap.Count > 0 && nItemType > 0)
        {
            foreach (uint aType in aTypeGoodMap.Keys)
            {
                XQHashtable aIndexGoodMap = (XQHashtable)aTypeGoodMap[aType];

                if (null != aIndexGoodMap)
                {
                    foreach (byte aIndex in aIndexGoodMap.Keys)
                    {
                        MallGood aGood = (MallGood)aIndexGoodMap[aIndex];
                        if (null != aGood && aGood.m_nType == nItemType)
                        {
                            return aIndexGoodMap;
                        }
                    }
                }
            }
        }
        return null;
    }
	
	public static bool IsEnjoy(MallGood goods)
	{
		return goods.m_nOnlyM > 0;
	}
	
	public static bool IsVip(MallGood goods)
	{
		return goods.m_nIsVip > 0;
	}

	public static bool IsHot(MallGood goods)
	{
		return goods.m_nHot > 0;
	}
	
	public static bool IsNew(MallGood goods)
	{
		return goods.m_nIsNew > 0;
	}

	public static bool IsRebate(MallGood goods)
	{
		return goods.m_nDiscount < 100 && goods.m_nDiscount > 0;
	}

	public static bool IsOnlyM(MallGood goods)
	{
		return goods.m_nPayType == 1;
	}
	
	public static bool IsCoupon(MallGood goods)
	{
		return goods.m_nPayType == 2;
	}

	public static bool CanUseAllGoldCoin(MallGood goods)
	{
		return goods.m_nPayType == 3;
	}

	public static bool CanUseAllMBbind(MallGood goods)
	{
		return goods.m_nPayType == 4;
	}

    /// <summary>
    /// Shows one tag, chosen in this priority: VIP, then pay type 1, then m_nOnlyM, hot, new,
    /// rebate, and pay type 2; with none of these the icon is hidden. A null or precious good also
    /// hides it. tagIcon must be non-null on every path.
    /// </summary>
    public static void SetTagIconForGoods(MallGood goods, UISprite tagIcon, bool inMall)
    {
        if (null == goods)
        {
            tagIcon.gameObject.SetActive(false);
            return;
        }

        if (goods.IsPrecious)
        {
            tagIcon.gameObject.SetActive(false);
            return;
        }
        else
        {
            tagIcon.gameObject.SetActive(true);
        }

        if (IsVip(goods))
        {
            // VIP levels above 1 use the alternate VIP sprite; level 1 uses the plain one.
            if (goods.m_nIsVip > 1)
            {
                tagIcon.spriteName = "biaoqian_vip_1";
            }
            else
            {
                tagIcon.spriteName = "biaoqian_vip";
            }
        }
        else if(IsOnlyM(goods))
        {
            tagIcon.spriteName = "zhenpin";
        }
        else if (IsEnjoy(goods))
        {
            tagIcon.spriteName = "zunxiang";
        }
        else if (IsHot(goods))
        {
            tagIcon.spriteName = "hot";
        }
        else if (IsNew(goods))
        {
            tagIcon.spriteName = "new";
        }
        else if (IsRebate(goods))
        {
            tagIcon.spriteName = "dazhe";
        }
        else if (IsCoupon(goods))
        {
            tagIcon.spriteName = "shouquan";
        }
        else
        {
            tagIcon.gameObject.SetActive(false);
        }       
    }


    //Calc vip tag's value
    public static void SetTagValue(MallGood good, UISprite[] vipNumSprites, Vector3 vipTagFirstPos, Vector3 vipTagSecondPos)
    {
        // Draws the good's VIP level as up to two digit sprites; vipNumSprites needs at least two
        // entries. A null, precious or non-VIP good, or level exactly 1, hides both sprites.
        bool isShowNum = true;

        if (null == good)
        {
            isShowNum = false;
        }
        else if (good.IsPrecious)
        {
            isShowNum = false;
        }
        else if (!MallUtil.IsVip(good))
        {
            isShowNum = false;
        }
        else
        {
            // Works on the decimal text of the level, one sprite per digit, with the sprite name
            // being the prefix plus the digit character. Example: level 12 gives
            // "biaoqian_vip_1_01" and "biaoqian_vip_1_02".
            char[] levels = good.m_nIsVip.ToString().ToCharArray();
            if (levels.Length == 1 && levels[0] == '1')
            {
                isShowNum = false;
            }

            if (isShowNum)
            {
                string strLevelSpriteMiddle = "biaoqian_vip_1_0";

                string strLevelSprite = null;
                if (levels.Length > 1)
                {
                    // Only the first two digits are drawn, so a level of three or more digits
                    // shows just its first two.
                    for (int i = 0; i < 2; ++i)
                    {
                        strLevelSprite = strLevelSpriteMiddle + levels[i];

                        vipNumSprites[i].gameObject.SetActive(true);
                        vipNumSprites[i].spriteName = strLevelSprite;
                        vipNumSprites[i].cachedTransform.localScale = 
                            GlobalFunc.SpriteScale(vipNumSprites[i].atlas, strLevelSprite);
                    }
                    vipNumSprites[0].cachedTransform.localPosition = vipTagFirstPos;
                }
                else
                {
                    // A single digit is moved to vipTagSecondPos and the second sprite is hidden.
                    // Example: level 5 shows one sprite named with digit 5.
                    strLevelSprite = strLevelSpriteMiddle + levels[0];
                    vipNumSprites[0].gameObject.SetActive(true);
                    vipNumSprites[0].cachedTransform.localPosition = vipTagSecondPos;
                    vipNumSprites[0].spriteName = strLevelSprite;
                    vipNumSprites[0].cachedTransform.localScale = 
                        GlobalFunc.SpriteScale(vipNumSprites[0].atlas, strLevelSprite);
                    vipNumSprites[1].gameObject.SetActive(false);
                }
            }
        }

        if (!isShowNum)
        {
            for (int i = 0; i < 2; ++i)
            {
                vipNumSprites[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Splits a total price priceM into the three GoodsPrice amounts by pay type, with no rebate
    /// applied. For pay type 2, the share m_nUseChangePercent of the price goes to the second
    /// amount and the rest to the third. Example: 200 at 30 gives 60 and 140. Pay types 1, 3 and 4
    /// put the whole price in the first, second and third amount. An unknown pay type is logged and
    /// returns GoodsPrice.None.
    /// </summary>
    public static GoodsPrice GetTotalGP(MallGood mallGoods, uint priceM)
    {
        GoodsPrice gp = null;
        if (MallUtil.IsCoupon(mallGoods))
        {
            byte useChangePercend = mallGoods.m_nUseChangePercent;
            uint NumberCoupons = (priceM * useChangePercend) / 100;

            priceM = priceM - NumberCoupons;
            gp = new GoodsPrice(0, NumberCoupons, priceM);

        }
        else if (MallUtil.IsOnlyM(mallGoods))
        {
            gp = new GoodsPrice(priceM, 0, 0);
        }
        else if (MallUtil.CanUseAllGoldCoin(mallGoods))
        {
            gp = new GoodsPrice(0, priceM, 0);
        }
        else if (MallUtil.CanUseAllMBbind(mallGoods))
        {
            gp = new GoodsPrice(0, 0, priceM);
        }
        else
        {
            Debug.LogError("UnKnown pay type in cartUnit,MallGood id=" + mallGoods.m_nType);
        }

        return null != gp ? gp : GoodsPrice.None;
    }

    /// <summary>
    /// Like GetTotalGP, but applies the rebate (isAskFor false) with integer division for pay types
    /// 1, 3 and 4, and passes true as the fourth argument when a discount was applied. Example:
    /// priceM 250 at rebate 80 gives 200, flagged true.
    /// </summary>
    public static GoodsPrice GetActualGP(MallGood mallGoods, uint priceM)
    {
        GoodsPrice gp = null;

        uint actualM = priceM;
        uint NumberCoupons = priceM;
        byte useChangePercend = mallGoods.m_nUseChangePercent;

        if (MallUtil.IsCoupon(mallGoods))
        {
            // The error is only logged; the coupon split below still runs.
            if (mallGoods.m_nPatchPrice1 > 0 || mallGoods.m_nPatchPrice2 > 0)
            {
                if (useChangePercend > 0)
                {
                    Debug.LogError("The config of data is Error, time type can't be coupon type!");
                }
            }

            NumberCoupons = (actualM * useChangePercend) / 100;

            actualM = actualM - NumberCoupons;

            //If the value of NumberCoupons is 0,then it means that all the value count into actualM
            if (NumberCoupons == 0)
            {
                // uint.MaxValue is the marker for a zero share, so callers must treat it as a flag
                // and not as an amount.
                NumberCoupons = uint.MaxValue;
            }

            gp = new GoodsPrice(0, NumberCoupons, actualM);
        }
        else if (MallUtil.IsOnlyM(mallGoods))
        {
            if (MallUtil.GetMallGoodRebate(mallGoods, false) < 100)
            {
                actualM = actualM * MallUtil.GetMallGoodRebate(mallGoods, false) / 100;
                gp = new GoodsPrice(actualM, 0, 0, true);
            }
            else
            {
                gp = new GoodsPrice(actualM, 0, 0);
            }
        }
        else if (MallUtil.CanUseAllGoldCoin(mallGoods))
        {
            if (MallUtil.GetMallGoodRebate(mallGoods, false) < 100)
            {
                actualM = actualM * MallUtil.GetMallGoodRebate(mallGoods, false) / 100;
                gp = new GoodsPrice(0, actualM, 0, true);

            }
            else
            {
                gp = new GoodsPrice(0, actualM, 0);
            }
        }
        else if (MallUtil.CanUseAllMBbind(mallGoods))
        {
            if (MallUtil.GetMallGoodRebate(mallGoods, false) < 100)
            {
                actualM = actualM * MallUtil.GetMallGoodRebate(mallGoods, false) / 100;
                gp = new GoodsPrice(0, 0, actualM, true);
            }
            else
            {
                gp = new GoodsPrice(0, 0, actualM);
            }
        }
        else
        {
            Debug.LogError("UnKnown pay type in cartUnit,MallGood id=" + mallGoods.m_nType);
        }

        return null != gp ? gp : GoodsPrice.None;
    }

    #region OLD_Price_Computing
    //params: num for refernece in msg,price for display
    //return is redundance
    public static bool GetPatchPrice(
        MallGood mallGoods,
        bool isAskFor,
        ref uint num,
        out uint price)
    {
        // Normalizes the quantity, picks a unit price, and stores the unit price times the
        // quantity in TotalPrice. The return value reports whether num was changed. The rebate is
        // taken first and only pay type 2 overrides it.
        byte rebate = MallUtil.GetMallGoodRebate(mallGoods, isAskFor);
        bool isRedundance = false;
        bool isCouponPrice = false;
        price = 0;

        // 0 becomes 1, and anything above m_nBuyMax is cut to m_nBuyMax. With m_nBuyMax 0 the
        // quantity ends at 0, so the total is 0.
        if (0 == num)
        {
            isRedundance = true;
            num = 1;
        }
        if (num > mallGoods.m_nBuyMax)
        {//Redundance Can't buy more than the good's limit;
            num = mallGoods.m_nBuyMax;
            isRedundance = true;
        }

        // Pay type 2 always ignores the rebate. With a positive coupon percent it also skips the
        // tier rules and keeps m_nCost as the unit price.
        if (MallUtil.IsCoupon(mallGoods))
        {
            rebate = (byte)100;
            price = mallGoods.m_nCost;

            if (mallGoods.m_nUseChangePercent > 0)
            {
                isCouponPrice = true;
            }
        }

        if (!isCouponPrice)
        {
            // Quantities inside [m_nDiscount1Min, m_nDiscount1Max] use m_nPatchPrice1 and inside
            // [m_nDiscount2Min, m_nDiscount2Max] use m_nPatchPrice2; all others use m_nCost *
            // rebate / 100. The tests run in order, so tier 1 must sit below tier 2. Example: cost
            // 100, rebate 90, tier 1 = 5..9 at 80: num 6 gives unit 80, num 3 gives unit 90.
            if (mallGoods.m_nPatchPrice1 > 0 && mallGoods.m_nPatchPrice2 > 0)
            {
                if (num < mallGoods.m_nDiscount1Min)
                {
                    price = mallGoods.m_nCost * rebate / 100;
                }
                else if (num <= mallGoods.m_nDiscount1Max)
                {
                    price = mallGoods.m_nPatchPrice1;
                }
                else if (num < mallGoods.m_nDiscount2Min)
                {
                    price = mallGoods.m_nCost * rebate / 100;
                }
                else if (num <= mallGoods.m_nDiscount2Max)
                {
                    price = mallGoods.m_nPatchPrice2;
                }
                else
                {
                    price = mallGoods.m_nCost * rebate / 100;
                }

            }
            else if (mallGoods.m_nPatchPrice1 > 0)
            {
                if (num < mallGoods.m_nDiscount1Min)
                {
                    price = mallGoods.m_nCost * rebate / 100;
                }
                else if (num <= mallGoods.m_nDiscount1Max)
                {
                    price = mallGoods.m_nPatchPrice1;
                }
                else
                {
                    price = mallGoods.m_nCost * rebate / 100;
                }
            }
            else if (mallGoods.m_nPatchPrice2 > 0)
            {
                if (num < mallGoods.m_nDiscount2Min)
                {
                    price = mallGoods.m_nCost * rebate / 100;
                }
                else if (num <= mallGoods.m_nDiscount2Max)
                {
                    price = mallGoods.m_nPatchPrice2;
                }
                else
                {
                    price = mallGoods.m_nCost * rebate / 100;
                }
            }
            else
            {
                price = mallGoods.m_nCost * rebate / 100;
            }
        }

        // Continuing the example: num 6 gives 480 and num 3 gives 270; this total is the value
        // TransGoodToPeddle later sends for non-equipment goods.
        price = price * num;

        mallGoods.TotalPrice = price;

        return isRedundance;
    }
    #endregion
}
