namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// The steps of the mall guide that a window finishes: buying an item from the cart.
    /// </summary>
    public enum OpenWindowType : byte
    {
        BuyItem,
    }
}
