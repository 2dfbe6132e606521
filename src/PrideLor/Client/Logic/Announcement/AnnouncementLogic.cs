/*
 * Handles a change notice by sending GetAnnouncement with the version held, and stores the reply's
 * version and list in AnnouncementData. The two handlers work as a pair: the first only asks, and
 * the second only stores.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

namespace PrideLor.Client.Logic.Announcement
{
    /// <summary>
    /// When the server says the announcements changed, asks for them with the version held; the
    /// reply replaces AnnouncementData.
    /// </summary>
    public class AnnouncementLogic : BaseLogic
    {
        public AnnouncementLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static AnnouncementLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new AnnouncementLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AnnoucementUpdated, OnAnnouncementUpdated);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateAnnouncement, OnUpdateAnnouncement);
        }

        private void OnAnnouncementUpdated(GameMsgBase msg)
        {
            // The notice's own content is not read; only the held version goes out, which is 0
            // before any reply.
            GameMsg_C2S_GetAnnouncement req = new GameMsg_C2S_GetAnnouncement();
            req.m_AnnounceVersion = AnnouncementData.AnnounceVersion;
            NetworkMgr.SendMsg(req);
        }

        private void OnUpdateAnnouncement(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateAnnouncement res = msg as GameMsg_S2C_UpdateAnnouncement;
            if (res != null)
            {
                // The version and list are set together, so the next request carries the version
                // of the list now held; the list is the reply's own instance, not a copy.
                AnnouncementData.AnnounceVersion = res.m_AnnounceVersion;
                AnnouncementData.ListAnnounce = res.m_AnnounceList;
            }
        }
    }
}
