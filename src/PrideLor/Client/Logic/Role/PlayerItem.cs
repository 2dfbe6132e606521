namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// The items a role owns and wears.
    /// </summary>
    public class PlayerItem
    {
    }
}
