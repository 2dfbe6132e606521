/// <summary>
/// The player built from parts (body, skin colour).
/// </summary>
public class NewPlayer : PlayerBase
{
    public NewChild BringChild;
}
