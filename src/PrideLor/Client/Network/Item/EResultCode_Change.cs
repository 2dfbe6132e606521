namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// The result of a change to the role's item columns; 0 is success.
    /// </summary>
    public enum EResultCode_Change : byte
    {
        RC_Succse = 0,
    }
}
