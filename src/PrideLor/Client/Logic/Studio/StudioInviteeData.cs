namespace PrideLor.Client.Logic.Studio
{
    /// <summary>
    /// Missing from the first commit and written from its callers: an invitation into a studio,
    /// as the studio logic puts it into the message box.
    /// </summary>
    public class StudioInviteeData
    {
        public uint RoomID { get; set; }
        public uint RoleId { get; set; }
        public string InviterName { get; set; }
    }
}
