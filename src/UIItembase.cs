/*
 * Wraps an item record and turns it into display text for item lists: a name, a validity text and
 * whether renewal applies. Validity depends on the item kind. An expendable shows its count with a
 * unit. Equipment shows either the forever text or its remaining time, which GameTime splits into
 * days and hours, or into hours and minutes. Renewal is offered only when the item's type has a
 * mall entry and, for equipment, m_nMatune is not negative.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Item;
using UnityEngine;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Data.Item;

public class UIItembase
    {
        /// 道具的属性数据
        private CItemBase m_ItemBase;

        /// <summary>
        ///     构造函数
        /// </summary>
        /// <param name="itembase">道具属性数据</param>

        public UIItembase(CItemBase itembase)
        {
            m_ItemBase = itembase;
        }

        /// <summary>
        ///     得到有限期
        /// </summary>
        /// <returns></returns>
        public string GetValidTime()
        {
            // This stays the result when there is no item, when the item is neither expendable nor
            // equipment, or when it is equipment whose m_nMatune is 0 or below -1.
            string time = "--";
            if (m_ItemBase != null)
            {
                if (m_ItemBase.IsExpandable())
                {
                    time = m_ItemBase.Count +
                           SystemTips.GetTipsContent("ItemBag_Unit");
                }
                else if (m_ItemBase.IsEquip())
                {
                    // A value of -1 is shown with the ItemBag_Forever text rather than a duration.
                    if (m_ItemBase.m_nMatune == -1)
                    {
                        time = SystemTips.GetTipsContent("ItemBag_Forever");
                    }
                    else if (m_ItemBase.m_nMatune > 0)
                    {
                        var lastTime = new GameTime(m_ItemBase.m_nMatune);
                        // With a day or more left, only days and hours are shown and minutes are
                        // dropped.
                        if (lastTime.Day > 0)
                        {
                            time = lastTime.Day + SystemTips.GetTipsContent("ItemBag_Day") +
                                   lastTime.Hour + SystemTips.GetTipsContent("ItemBag_Hour");
                        }
                        else
                        {
                            // Under a day, minutes are raised to at least 1. For example, 0 hours
                            // and 0 minutes left shows 0 hours and 1 minute, never 0 minutes.
                            if (lastTime.Minute < 1) lastTime.Minute = 1;
                            time = lastTime.Hour + SystemTips.GetTipsContent("ItemBag_Hour") +
                                   lastTime.Minute + SystemTips.GetTipsContent("ItemBag_Minute");
                        }
                    }
                }
            }
            return time;
        }

        /// <summary>
        ///     得到道具名称
        /// </summary>
        /// <returns></returns>
        public string GetItemName()
        {
            // Returns null when the wrapper was built without an item.
            return m_ItemBase != null ? m_ItemBase.ItemInfo.m_strName : null;
        }

        /// <summary>
        ///     显示续费
        /// </summary>
        /// <returns></returns>
        public bool ShowRenewal()
        {
            bool isShow = false;
            if (m_ItemBase != null)
            {
                MallGood good = MallGoodsData.GetMallGoods(m_ItemBase.ItemInfo.m_nType);
                if (good != null)
                {
                    // Any item whose type has a mall entry starts as renewable; only the equipment
                    // check below can turn this off.
                    isShow = true;
                    if (m_ItemBase.ItemInfo.IsEquip())
                    {
                        // A negative duration, such as the -1 that GetValidTime shows as forever,
                        // hides renewal, while 0 or more keeps it shown.
                        if (m_ItemBase.m_nMatune < 0)
                        {
                            isShow = false;
                        }
                    }
                }
            }
            return isShow;
        }
    }
