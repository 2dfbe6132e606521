/*
 * Runs the announcement exchange over a loopback server. An "updated" notice makes the client ask
 * for announcements with the version it holds, and the update reply stores the new version and
 * counts the unread announcements.
 */
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Announcement
{
    public class AnnouncementTests : ObserverTestBase
    {
        [Fact]
        public void ChangedAnnouncementsAreAskedForWithTheHeldVersion()
        {
            // The logic is registered on the base class's observer before the loopback opens, so
            // the loopback's messages reach it.
            AnnouncementLogic.CreateLogic(m_Observer).RegistNetMessage();
            AnnouncementData.AnnounceVersion = 7;
            using (Loopback server = new Loopback(m_Observer))
            {
                // The notice has an empty body; the request it causes carries the held version 7.
                server.Send(GameMsgType.MSG_S2C_AnnoucementUpdated, new NetWriteBuffer());
                Assert.Equal(7, server.Next(GameMsgType.MSG_C2S_GetAnnouncement).GetInt());

                // The reply carries version 8 and a count of 1, then one announcement with id 101,
                // its title, content and date, and trailing false and zero fields.
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutInt(8);
                body.PutUShort(1);
                body.PutInt(101);
                body.PutByte(0);
                body.PutString("title");
                body.PutString("content");
                body.PutString("date");
                body.PutBool(false);
                body.PutByte(0);
                body.PutUShort(0);
                body.PutByte(0);
                server.Send(GameMsgType.MSG_S2C_UpdateAnnouncement, body);
            }

            // These are checked after the loopback is disposed: version 8 has replaced 7, and the
            // one new announcement counts as unread.
            Assert.Equal(8, AnnouncementData.AnnounceVersion);
            Assert.Equal(1, AnnouncementData.NotReadCount);
        }
    }
}
