/*
 * Holds the inspector references for one price option in a cart row: its checkbox, its plain and
 * chosen-state labels, and the PriceType byte that CartUnit reports when the box is checked.
 */
using UnityEngine;

public class CartGoodsPrice : MonoBehaviour
{
    [SerializeField]
    private UICheckbox m_CheckBoxPrice;

    [SerializeField]
    private UILabel m_LabelPrice;

    [SerializeField]
    private UILabel m_LabelPriceChoosed;

    [SerializeField]
    private byte m_PriceType = 0;

    public UICheckbox CheckBoxPrice { get { return m_CheckBoxPrice; } }

    public UILabel LabelPrice { get { return m_LabelPrice; } }

    public UILabel LabelPriceChoosed { get { return m_LabelPriceChoosed; } }

    public byte PriceType { get { return m_PriceType; } }
}
