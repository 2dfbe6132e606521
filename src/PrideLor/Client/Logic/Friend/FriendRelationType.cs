namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// The relation a blacklist entry holds (FriendInfo.m_bRelationType); BlackAudit: the role is
    /// blacklisted while under audit.
    /// </summary>
    public enum FriendRelationType : uint
    {
        BlackAudit,
    }
}
