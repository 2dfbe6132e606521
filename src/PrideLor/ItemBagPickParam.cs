/*
 * Parameter objects for picking cloth from the item bag: the UI that opened the picker, extra
 * data, the cloth types to offer, a filter flag, the default selection, and a callback that
 * receives a type-to-ID map.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class ItemBagPickParam
            {
                public UIFlag m_UIFrom;
                public object m_OtherData;
                public ItemCloth_Type[] m_ClothTypeArr;
                public bool m_PermanentFilter;
                public Dictionary<ItemCloth_Type, uint> m_DefaultShow;
                public Callback<Dictionary<ItemCloth_Type, uint>> m_SaveCallBack;
            }

            /// <summary>
            /// 明星选衣支持多个序列
            /// </summary>
            public class LWStarItemBagPickOtherData
            {
                /// <summary>
                /// An auto-property despite its field-style name, unlike the plain fields beside
                /// it.
                /// </summary>
                public int m_nSession { get; set; }
                public List<string> m_listTitles;
                public Dictionary<ItemCloth_Type, uint> m_DefaultShow;
                public uint m_nRoleId;
                /// <summary>
                /// The callback takes a uint and a list of type-to-ID maps, so several selections
                /// go back in one call.
                /// </summary>
                public Callback<uint, List<Dictionary<ItemCloth_Type, uint>>> mSelectClothCallBack;
            }
        }
    }
}
