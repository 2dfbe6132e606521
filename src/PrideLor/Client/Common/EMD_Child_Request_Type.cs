namespace PrideLor.Client.Common
{
    /// <summary>
    /// What a child out-state request asks for, taking the child out of the home or bringing it
    /// back in.
    /// </summary>
    public enum EMD_Child_Request_Type : byte
    {
        Request_Out,
        Request_In,
    }
}
