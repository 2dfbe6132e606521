using UnityEngine;
using PrideLor.Client.Network.Item;

/// <summary>
/// The picked cloth in the cloth-effect level-up material list: shows its icon until the item is
/// dropped.
/// </summary>
public class ClothEffect_LevelUpPickBtn : MonoBehaviour
{
    [SerializeField]
    private GlobUI_GoodsItem m_Item;

    public void InitIcon(CItemBase itemBase)
    {
        if (m_Item == null)
        {
            return;
        }
        m_Item.gameObject.SetActive(itemBase != null);
        if (itemBase != null)
        {
            m_Item.InitGlobItem(itemBase.ItemType);
        }
    }

    public void DestroyItem()
    {
        if (m_Item != null)
        {
            m_Item.gameObject.SetActive(false);
        }
    }
}
