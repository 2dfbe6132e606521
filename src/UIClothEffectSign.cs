using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Item;

/// <summary>
/// The mark on an item's icon that shows the cloth carries an effect; it is hidden for an item
/// without one.
/// </summary>
public class UIClothEffectSign : MonoBehaviour
{
    public void Show(CItemInfo itemInfo)
    {
        gameObject.SetActive(itemInfo != null && itemInfo.m_nClothEffect > 0);
    }

    public void Show(CItemBase item)
    {
        Show(item != null ? item.ItemInfo : null);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
