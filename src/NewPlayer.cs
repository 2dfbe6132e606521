using PrideLor.Client.Data.Setting;

/// <summary>
/// The player built from parts (body, skin colour).
/// </summary>
public class NewPlayer : PlayerBase
{
    public NewChild BringChild;

    private PlayerComSkinColor m_ComSkinColor;

    /// <summary>
    /// The skin colour part, made from the player's items the first time it is asked for.
    /// </summary>
    public PlayerComSkinColor ComSkinColor
    {
        get
        {
            if (m_ComSkinColor == null && m_RoleItem != null && m_RoleAttr != null)
            {
                m_ComSkinColor = new PlayerComSkinColor(m_RoleItem, m_RoleAttr.IsBoy);
            }
            return m_ComSkinColor;
        }
    }

    /// <summary>
    /// Trail effects show unless the player's setting hides effects.
    /// </summary>
    public void ShowTrailEffectBySetting()
    {
        ShowTrailEffect(!PlayerSetting.HideEffect);
    }
}
