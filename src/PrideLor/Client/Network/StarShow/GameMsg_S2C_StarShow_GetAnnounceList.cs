/*
 * Decodes the agenda list reply by creating a StarShowOfficeAnnounce and letting its own doDecode
 * consume the whole payload. This message adds no fields of its own.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 获取议程列表 MSG_S2C_StarShow_AnnouncementsList
    /// </summary>
    public class GameMsg_S2C_StarShow_GetAnnounceList : GameMsgBase
    {
        public StarShowOfficeAnnounce m_OfficeInfo;

        public GameMsg_S2C_StarShow_GetAnnounceList()
            : base(GameMsgType.MSG_S2C_StarShow_AnnouncementsList)
        {
        }


        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_OfficeInfo = new StarShowOfficeAnnounce();
            m_OfficeInfo.doDecode(DataIn);
            return true;
        }

        /// <summary>
        /// Returns an empty instance; m_OfficeInfo stays null until doDecode runs.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetAnnounceList();
        }
    }
}
