
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Badge parts by their third item type; the star-show mall puts only a backboard on the
    /// avatar.
    /// </summary>
    public enum ItemBadge_Part : byte
    {
        Backboard
    }
}
