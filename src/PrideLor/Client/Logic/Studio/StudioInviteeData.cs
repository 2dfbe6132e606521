namespace PrideLor.Client.Logic.Studio
{
    /// <summary>
    /// An invitation into a studio, as the studio logic puts it into the message box.
    /// </summary>
    public class StudioInviteeData
    {
        public uint RoomID { get; set; }
        public uint RoleId { get; set; }
        public string InviterName { get; set; }
    }
}
