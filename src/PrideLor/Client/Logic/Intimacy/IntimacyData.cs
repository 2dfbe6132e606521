namespace PrideLor.Client.Logic.Intimacy
{
    /// <summary>
    /// 房间亲密度: the couple intimacy the server last told for the room the player is in.
    /// </summary>
    public class IntimacyData
    {
        private static uint s_RoomIntimacy = 0;

        public static void SetRoomIntimacy(uint intimacy)
        {
            s_RoomIntimacy = intimacy;
        }

        /// <summary>
        /// The room's intimacy as the room information shows it.
        /// </summary>
        public static string GetIntimacyDes()
        {
            return s_RoomIntimacy.ToString();
        }

        public static void ClearIntimacyData()
        {
            s_RoomIntimacy = 0;
        }
    }
}
