using PrideLor.Client.Common;

/// <summary>
/// The mall's change of the fitted model: to which sex, showing which category.
/// </summary>
public class MallChangeRoleParam
{
    public Sex_Type m_SexType;
    public MallUICategory m_Category;

    public MallChangeRoleParam(Sex_Type sexType, MallUICategory category)
    {
        m_SexType = sexType;
        m_Category = category;
    }
}
