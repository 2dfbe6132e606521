using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The player built from parts (body, skin colour) that can bring out a child.
/// </summary>
public class NewPlayer : PlayerBase
{
    private PlayerComSkinColor m_ComSkinColor;

    public NewChild BringChild;

    public PlayerComSkinColor ComSkinColor
    {
        get
        {
            if (m_ComSkinColor == null && RoleAttr != null)
            {
                m_ComSkinColor = new PlayerComSkinColor(RoleItem, RoleAttr.IsBoy);
            }
            return m_ComSkinColor;
        }
    }
}
