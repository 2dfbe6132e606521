namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// One level's reward status (a UCVIPRewardStatus) as the server sends it, level first.
    /// </summary>
    public class UCVIPInfoMsg : IDoDecode
    {
        public int mLevel;
        public byte mStatus;

        public void doDecode(NetReadBuffer DataIn)
        {
            mLevel = DataIn.GetInt();
            mStatus = DataIn.GetByte();
        }
    }
}
