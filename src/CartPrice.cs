/// <summary>
/// One price option of a cart line: its text index, the index the server sells it under and the
/// price.
/// </summary>
public class CartPrice
{
    public int m_Index;
    public int m_SellIndex;
    public uint m_Price;
}
