/*
 * Decodes the agenda currently being executed by handing the entire payload to a new
 * StarShowMyAnnounce, whose doDecode reads all fields.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 获取我正在执行的议程回复 MSG_S2C_StarShow_GetMyAnnouncementRes
    /// </summary>
    public class GameMsg_S2C_StarShow_GetMyAnnounceRes : GameMsgBase
    {
        public StarShowMyAnnounce m_Announce;

        public GameMsg_S2C_StarShow_GetMyAnnounceRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetMyAnnouncementRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new object is built on each decode, so an m_Announce taken earlier is not altered
            // by a later decode here.
            m_Announce = new StarShowMyAnnounce();
            m_Announce.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetMyAnnounceRes();
        }
    }
}
