/*
 * Keeps the shopping cart as a static map from goods id to the MallGood objects returned by
 * MallGoodsData.GetMallGoods or ChildShopData.GetChildMallGoods. Ids added before their goods list
 * has loaded are parked in id lists, and reading Data later turns parked ids into cart entries
 * once loading is flagged done. ContainsKey and Remove also look at parked ids until mall goods
 * have loaded. Clear resets the quantity and checked price on each cart item before emptying the
 * cart and both parked lists.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    public class MallCartData
    {
        #region DATA
        /// <summary>
        /// Keyed by goods id; mall and child goods share this one map, so an id written from both
        /// sources keeps whichever was written last.
        /// </summary>
        static private Dictionary<uint, MallGood> cartGoods = new Dictionary<uint, MallGood>();
        /// <summary>
        /// Mall goods ids added while MallGoodsData has not finished loading; ids stay in this list
        /// after the Data getter replays them.
        /// </summary>
        static private List<uint> tempIds = new List<uint>();
        static private List<uint> childTempIds = new List<uint>();// goods info has not loaded, so store id
        #endregion DATA

        #region INTERFACE

        //Get count 
        static public int Count
        {
            get { return cartGoods.Count; }
        }

        static public Dictionary<uint, MallGood> Data
        {
            get
            {
                // Replay goes through Add(id), so a parked item enters the cart with quantity 1;
                // ids already in the cart are skipped, so a quantity set later is not reset.
                if (MallGoodsData.IsGoodsLoaded && tempIds.Count > 0)
                {
                    for (int i = tempIds.Count, j = 0; j < i; j++)
                    {
                        uint nID = tempIds[j];
                        if (!cartGoods.ContainsKey(nID)) Add(nID);
                    }
                }

                if (ChildShopData.IsChildGoodsLoaded && childTempIds.Count > 0)
                {
                    for (int i = childTempIds.Count, j = 0; j < i; j++)
                    {
                        uint nID = childTempIds[j];
                        if (!cartGoods.ContainsKey(nID)) AddChild(nID);
                    }
                }
                return cartGoods;
            }
        }

        //Clear all
        static public void Clear()
        {
            foreach (var item in cartGoods.Values)
            {
                if (null == item) continue;
                // These fields live on the goods object itself, which for mall goods is the
                // instance stored in MallGoodsData, so the reset is seen by every holder of that
                // object.
                item.m_nIndexInMap = 1;
                item.m_CheckedPrice = 0;
            }
            cartGoods.Clear();
            tempIds.Clear();
            childTempIds.Clear();
        }

        static public bool ContainsKey(uint id)
        {
            // Before mall goods load, only parked ids count; afterwards only real cart entries
            // count, even if the id is still parked.
            if (!MallGoodsData.IsGoodsLoaded) return tempIds.Contains(id);
            return cartGoods.ContainsKey(id);
        }

        static public bool ContainsChildKey(uint id)
        {
            // Reports only parked child ids, and only once child goods have loaded; in every other
            // case it returns false.
            if (ChildShopData.IsChildGoodsLoaded && childTempIds.Contains(id))
                return true;

            return false;
        }

        //Add
        static public void Add(uint id)
        {
            Add(id, 1);
        }

        //Add
        static public void Add(uint id, uint num)
        {
            // Before load the quantity is not kept: the id is parked once and later replayed with
            // quantity 1.
            if (!MallGoodsData.IsGoodsLoaded)
            {
                if (!tempIds.Contains(id)) tempIds.Add(id);
                return;
            }
            //Get good by id
            MallGood good = MallGoodsData.GetMallGoods(id);
            if (null != good)
            {
                // The quantity is stored in m_nIndexInMap on the shared goods object; ids unknown
                // to MallGoodsData are ignored.
                good.m_nIndexInMap = num;
                cartGoods[id] = good;
            }
        }

        //Add
        static public void AddChild(uint id)
        {
            // An id is parked only when child goods have not loaded and the id is not parked yet.
            if (!ChildShopData.IsChildGoodsLoaded && !childTempIds.Contains(id))
            {
                childTempIds.Add(id);
                return;
            }
            //Get good by id
            MallGood good = ChildShopData.GetChildMallGoods(id);
            if (null != good)
            {
                cartGoods[id] = good;
            }
        }

        //Remove
        static public void Remove(uint id)
        {
            if (!MallGoodsData.IsGoodsLoaded)
            {
                if (tempIds.Contains(id)) tempIds.Remove(id);
                return;
            }

            // Dropping the parked id as well stops the Data getter from replaying it back into the
            // cart.
            tempIds.Remove(id);
            if (cartGoods.ContainsKey(id)) cartGoods.Remove(id);
        }

        //Remove
        static public void RemoveChild(uint id)
        {
            // Parked child ids are removed only once child goods have loaded; the cart entry is
            // removed as well.
            if (ChildShopData.IsChildGoodsLoaded && childTempIds.Contains(id))
            {
                childTempIds.Remove(id);
            }
            cartGoods.Remove(id);
        }

        #endregion INTERFACE
    }  
}
