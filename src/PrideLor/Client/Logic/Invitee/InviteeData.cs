using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Invitee
{
    /// <summary>
    /// An invitation to a room, as the room logic takes it from the server's notice and the
    /// invitation window shows it.
    /// </summary>
    public class InviteeData
    {
        public byte RoomType { get; set; }
        public uint RoomID { get; set; }
        public SongMode SongMode { get; set; }
        public string InviterName { get; set; }
        public uint RoleId { get; set; }
        /// <summary>
        /// 1 easy, 2 normal, 3 hard.
        /// </summary>
        public byte Difficulty { get; set; }
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
    }
}
