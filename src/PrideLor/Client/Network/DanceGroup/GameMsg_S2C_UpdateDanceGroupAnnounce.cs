/*
 * Reads the group's new announcement as a single string via GetPerfixString; the field starts as
 * an empty string, so it is never null before decoding, and CreateMsg gives a new instance.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The dance group's new announcement.
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupAnnounce : GameMsgBase
    {
        public string m_NewAnnounce = string.Empty;

        public GameMsg_S2C_UpdateDanceGroupAnnounce()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupAnnounce)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewAnnounce = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupAnnounce();
        }
    }
}
