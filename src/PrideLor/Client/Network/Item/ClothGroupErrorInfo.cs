namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// An entry of a cloth group reply's error list. No file reads a field of it, so it takes no
    /// bytes of the reply.
    /// </summary>
    public class ClothGroupErrorInfo
    {
        public void DoDecode(NetReadBuffer DataIn)
        {
        }
    }
}
