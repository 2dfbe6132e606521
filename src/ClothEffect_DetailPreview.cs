using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The detail preview of a cloth effect suit: it shows the suit of the node it is opened on, for
/// the player's sex, and keeps one level item chosen, the one last clicked.
/// </summary>
public class ClothEffect_DetailPreview : MonoBehaviour
{
    private LinkedListNode<ClothEffectSuitData> m_SuitNode;
    private bool m_IsBoy;
    private ClothEffect_DetailItem m_ChosenItem;

    public void Show(LinkedListNode<ClothEffectSuitData> suitNode, bool isBoy)
    {
        m_SuitNode = suitNode;
        m_IsBoy = isBoy;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void RefreshClothEffectItem(ClothEffect_DetailItem item)
    {
        if (m_ChosenItem != null)
        {
            m_ChosenItem.OnChooseItem(false);
        }
        m_ChosenItem = item;
        m_ChosenItem.OnChooseItem(true);
    }
}
