/*
 * Reads the group's new profile as one string via GetPerfixString; the field starts as an empty
 * string, so readers never see null, and CreateMsg returns a new instance each call.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The dance group's new profile.
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupProfile : GameMsgBase
    {
        public string m_NewProfile = string.Empty;

        public GameMsg_S2C_UpdateDanceGroupProfile()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupProfile)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewProfile = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupProfile();
        }
    }
}
