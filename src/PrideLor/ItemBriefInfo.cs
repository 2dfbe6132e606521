/*
 * Read-only item record: the constructor sets an item ID, a count and m_nMatune, and the
 * properties only expose them.
 */
using UnityEngine;
using System;
using PrideLor.Client.Common;


namespace PrideLor
{
    /// <summary>
    /// 背包内道具信息
    /// </summary>
    namespace Client
    {
        namespace Common
        {
            public class ItemBriefInfo
            {
                private uint m_nItemID;
                private ushort m_nCount;
                private int m_nMatune;

                public ItemBriefInfo(uint itemID, ushort count, int matune)
                {
                    m_nItemID = itemID;
                    m_nCount = count;
                    m_nMatune = matune;
                }

                public UInt32 ItemID
                {
                    get { return m_nItemID; }
                }

                /// <summary>
                /// A ushort, so counts are limited to 0 through 65535; larger values must be
                /// handled before construction.
                /// </summary>
                public UInt16 Count
                {
                    get { return m_nCount; }
                }

                /// <summary>
                /// The only signed value here, so it can hold negatives.
                /// </summary>
                public Int32 Matune
                {
                    get { return m_nMatune; }

                }
            }
        }
    }
}
