/*
 * Static helpers that read the main player from CommonLogicData.MainPlayer and answer simple
 * questions about it: name, sex, currencies, fashion value, bag contents and item counts, plus
 * whether the client is in any kind of room. Each getter walks from MainPlayer to its RoleAttr or
 * RoleItem and returns a neutral value (null, zero, Sex_Type.None or false) as soon as a link is
 * missing. The count checks build on GetAllItemTotalCount, and the item lookups on the bag's
 * GetItemByType.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Role;
using UnityEngine;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Room;

namespace PrideLor.Client.Logic
{
    /// <summary>
    /// 全局通用公用逻辑
    /// </summary>
    public class CommonLogic
    {
        #region public


        /// <summary>
        /// 获得主玩家姓名
        /// </summary>
        public static string GetMainPlayerName()
        {
            string roleName = null;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                PlayerAttr playerAttr = mainPlayer.RoleAttr;
                if (playerAttr != null)
                {
                    roleName = playerAttr.RoleName;
                }
            }

            // The result is null when the main player or its attributes are missing.
            return roleName;
        }

        /// <summary>
        /// 获取玩家拥有该物品的数量，包括背包、形象商店预览栏和时装台上的物品
        /// </summary>
        /// <param name="itemType">物品类型id</param>
        /// <returns>玩家该物品拥有的数量</returns>
        public static uint GetAllItemTotalCount(uint itemType)
        {
            uint itemCount = 0;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                PlayerItem playerItem = mainPlayer.RoleItem;
                if (playerItem != null)
                {
                    itemCount = playerItem.GetAllItemTotalCount(itemType);
                }
            }
            return itemCount;
        }

        /// <summary>
        /// 获得主玩家性别
        /// </summary>
        public static Sex_Type GetMainPlayerSexType()
        {
            Sex_Type sexType = Sex_Type.None;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                PlayerAttr playerAttr = mainPlayer.RoleAttr;
                if (playerAttr != null)
                {
                    // IsBoy maps to Male or Female; None is returned only when the player or its
                    // attributes are missing.
                    sexType = playerAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
                }
            }
            return sexType;
        }

        /// <summary>
        /// 获取主玩家的PayInfo
        /// </summary>
        public static PayInfo GetMainPlayerPayInfo()
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (null != mainPlayer)
            {
                PlayerAttr playerAttr = mainPlayer.RoleAttr;
                if (playerAttr != null)
                {
                    // The arguments are passed in the order Pt, Money, PtBind, unlike
                    // CheckMoneyEnough, which takes pt, ptBind, money.
                    return new PayInfo(playerAttr.Pt, playerAttr.Money, playerAttr.PtBind);
                }
            }
            return null;
        }        

        /// <summary>
        /// 获得主玩家时尚值
        /// </summary>
        public static uint GetFashionValue()
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                PlayerAttr playerAttr = mainPlayer.RoleAttr;
                if (playerAttr != null)
                {
                    return playerAttr.FashionValue;
                }
            }

            return 0;
        }

        /// <summary>
        /// 获取主玩家属性
        /// </summary>
        public static PlayerAttr GetMainPlayerAttr()
        {
            return CommonLogicData.MainPlayer != null ? CommonLogicData.MainPlayer.RoleAttr : null;
        }

        /// <summary>
        /// 获取主玩家背包
        /// </summary>
        public static PlayerItem GetMainPlayerItem()
        {
            return CommonLogicData.MainPlayer != null ? CommonLogicData.MainPlayer.RoleItem : null;
        }

        /// <summary>
        /// 获得player性别
        /// </summary>
        public static Sex_Type GetPlayerSexType(PlayerBase player)
        {
            if (player != null)
            {
                PlayerAttr playerAttr = player.RoleAttr;
                if (playerAttr != null)
                {
                    return playerAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
                }
            }

            return Sex_Type.None;
        }

        /// <summary>
        /// 检查物品是否够数量
        /// </summary>
        public static bool CheckItemCountEnough(IItemBriefInfo info)
        {
            if (info != null)
            {
                // The held total must be at least the required count, so holding 3 of an item that
                // needs 5 gives false. A null info gives false.
                return (GetAllItemTotalCount(info.ItemId) >= info.Count);
            }
            return false;
        }

        /// <summary>
        /// 检查物品是否够数量
        /// </summary>
        public static bool CheckItemCountEnough(uint ItemId, int count)
        {
            uint itemCount = GetAllItemTotalCount(ItemId);
            // Comparing a uint with an int widens both to long, so a negative count always passes.
            return (itemCount >= count);
        }

        /// <summary>
        /// 检查物品列表里的所有物品是否数量够
        /// </summary>
        public static bool CheckItemCountEnough<T>(T[] itemList)
            where T:IItemBriefInfo
        {
            // A null array fails and an empty one passes. Otherwise the first item that falls
            // short stops the loop with false.
            if (itemList != null)
            {
                int iCount = itemList.Length;
                if (iCount > 0)
                {
                    for (int i = 0; i < iCount; ++i)
                    {
                        if (!CheckItemCountEnough(itemList[i]))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查物品列表里的所有物品是否数量够
        /// </summary>
        public static bool CheckItemCountEnough<T>(List<T> itemList)
            where T : IItemBriefInfo
        {
            // The rules match the array overload: a null list fails, an empty list passes, and the
            // first shortfall returns false.
            if (itemList != null)
            {
                int iCount = itemList.Count;
                if (iCount > 0)
                {
                    for (int i = 0; i < iCount; ++i)
                    {
                        if (!CheckItemCountEnough(itemList[i]))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查玩家是否有足够的货币
        /// </summary>
        public static bool CheckMoneyEnough(uint pt, uint ptBind, uint money)
        {
            // Each currency is checked against its own amount, with no substitution between them,
            // and all three must be covered. Asking for pt 100 and ptBind 50 while holding pt 150
            // and ptBind 40 fails on ptBind.
            bool bEnought = false;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer == null)
            {
                return bEnought;
            }

            PlayerAttr playerAttr = mainPlayer.RoleAttr;
            if (playerAttr == null)
            {
                return bEnought;
            }

            if (playerAttr.Pt < pt)
            {
                return bEnought;
            }

            if (playerAttr.PtBind < ptBind)
            {
                return bEnought;
            }

            if (playerAttr.Money < money)
            {
                return bEnought;
            }

            return true;
        }

        /// <summary>
        /// 检查是否已经装备上同名物品
        /// </summary>
        public static bool CheckAlreadyHaveIsEquip(uint itemID)
        {
            CItemBase itemBase = GetItemByType(itemID);
            // Only the item that GetItemByType returns for this type is checked: it must be
            // equipped and its Matune must be below zero.
            return itemBase != null && itemBase.IsEquip() && itemBase.Matune < 0;
        }

        /// <summary>
        /// 查看是否拥有该物品
        /// </summary>
        public static bool ItemExistChecking(uint itemID)
        {
            bool bExist = false;
            CItemBase itembase;
            PlayerBase mainplayer = CommonLogicData.MainPlayer;
            if (mainplayer != null && mainplayer.RoleItem != null)
            {
                // The item counts as owned whenever the bag returns any item of this type, the
                // same test as GetItemByType returning non-null.
                itembase = mainplayer.RoleItem.GetItemByType(itemID);
                if (null != itembase)
                {
                    bExist = true;
                }
            }
            return bExist;
        }

        /// <summary>
        /// 根据物品的type_ID查找背包中对应该id的物品
        /// </summary>
        /// <param name="typeID"></param>
        public static CItemBase GetItemByType(uint typeID)
        {
            CItemBase itemBase = null;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
                itemBase = mainPlayer.RoleItem.GetItemByType(typeID);
            }

            return itemBase;
        }


        /// <summary>
        /// 玩家是否有坐骑
        /// </summary>
        public static bool IsPlayerHasVehicle(PlayerBase player)
        {
            bool hasVehicle = false;

            if (player != null && player.RoleStyle != null)
            {
                // The result is false when the player or its style is missing.
                if (player.RoleStyle.HasVehicle)
                {
                    hasVehicle = true;
                }
            }

            return hasVehicle;
        }

        /// <summary>
        /// 判断玩家是否在房间
        /// </summary>
        /// <returns></returns>
        public static bool IsInAnyRoom()
        {
            // Any one of these states counts as being in a room: a positive room id in RoomData or
            // AmusementData, a positive m_GroomId, the ceremony's IsFakeRoom flag, ceremony room
            // info being set, or the m_bHadRoom flag.
            return RoomData.RoomID > 0
                   || AmusementData.m_RoomId > 0
                   || MyWeddingRoomData.m_GroomId > 0
                   || DanceGroupCeremonyData.IsFakeRoom
                   || DanceGroupCeremonyData.m_CeremonyRoomInfo != null
                   || DanceGroupBigMamaData.m_bHadRoom;
        }

        #endregion
    }
}
