/*
 * Maps each debris type to a serialized price display, a root object plus a label, so a count can
 * be pushed into the right UI element by type. SetDebrisCount looks up the entry for the type and
 * hands the count to its Price setter.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.ClothDecompose;
using UnityEngine;
using PrideLor.Client.Data.Setting;

/// <summary> 衣物分解碎片单个预设数据 </summary>
[Serializable]
public class UIDecomposeDebrisItem
{
    [SerializeField]
    private GameObject m_GoPrice;
    [SerializeField]
    private UILabel m_LblPrice;
    public UInt16 Price
    {
        set
        {
            // A count of zero hides the price object, but the label is still written with the
            // value.
            UIUtils.SetActive(m_GoPrice, value > 0);
            UIUtils.LabelShow(m_LblPrice, value);
        }
    }
}
/// <summary> 衣物分解碎片预设数据字典中的单个键值 </summary>
[Serializable]
public class UIDecomposeDebrisKVP : SerializableKVP<UIDecomposeDebrisType, UIDecomposeDebrisItem>
{
}
/// <summary> 衣物分解碎片预设数据字典 </summary>
[Serializable]
public class UIDecomposeDebrisDic : SerializableDictionary<UIDecomposeDebrisType, UIDecomposeDebrisItem, UIDecomposeDebrisKVP>
{
    /// <summary> 设置碎片显示数量 </summary>
    /// <param name="type">碎片类型</param>
    /// <param name="price">碎片数量</param>
    public void SetDebrisCount(UIDecomposeDebrisType type, UInt16 price)
    {
        UIDecomposeDebrisItem item = this[type];
        // A null entry for the type is skipped without any error.
        if(item != null)
        {
            item.Price = price;
        }
    }
}
