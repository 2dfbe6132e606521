using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Item;

/// <summary>
/// The mark on an item cell telling that the cloth carries a cloth effect. Showing it for no item,
/// or for an item without an effect, hides it.
/// </summary>
public class UIClothEffectSign : MonoBehaviour
{
    public void Show(CItemInfo itemInfo)
    {
        gameObject.SetActive(itemInfo != null && itemInfo.m_nClothEffect != 0);
    }

    public void Show(CItemBase itemBase)
    {
        Show(itemBase != null ? itemBase.ItemInfo : null);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
