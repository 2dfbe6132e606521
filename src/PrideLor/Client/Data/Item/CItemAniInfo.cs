namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// How an item (a wing, a vehicle) moves its wearer.
    /// </summary>
    public class CItemAniInfo
    {
        public byte m_MoveState;
    }
}
