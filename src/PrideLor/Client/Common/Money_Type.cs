
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Numbered apart from Pay_Type: GoldCoin is 2 here, while GlodCoin is 3 there.
    /// </summary>
    public enum Money_Type : byte
    {
        None, 
        MB,  
        GoldCoin,   
        MBbind, 
        Max,
        Item,       // a reward that is an item, not money (the lucky flip's cards)
        Free = None,  // no money: a cost row of none is free (the cloth compose refresh)
    }
}
