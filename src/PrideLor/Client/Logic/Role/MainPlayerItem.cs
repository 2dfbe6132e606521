namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// The main player's items, with the counts shown on its own profile: the clothes collected
    /// and the brilliance gained.
    /// </summary>
    public class MainPlayerItem : PlayerItem
    {
        public uint CollectCount;
        public uint BrilliantCount;
    }
}
