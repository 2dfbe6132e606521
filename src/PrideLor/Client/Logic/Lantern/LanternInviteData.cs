namespace PrideLor.Client.Logic.Lantern
{
    /// <summary>
    /// A friend's invitation to a lantern stage, as the message box keeps it until answered.
    /// </summary>
    public class LanternInviteData
    {
        public string m_ZoneName = string.Empty;
        public bool m_IsMainStage;
        public byte m_ZoneIndex;
        public byte m_StageIndex;
        public uint m_FriendId;
        public string m_FriendName = string.Empty;
        public bool m_IsVIP;
        public ushort m_VIPLevel;
    }
}
