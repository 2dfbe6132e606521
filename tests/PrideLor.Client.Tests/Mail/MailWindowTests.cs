/*
 * Opens the mail window over the world UI and checks the delete flow. With no row ticked, delete
 * only shows a tip; after the second row is ticked, the DELETEMAIL request holds that row's id
 * alone. WindowTestBase's Request and Reply stand in for the server, and the TipsBox placeholder
 * gives the tip a label to read.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Mail
{
    public class MailWindowTests : WindowTestBase
    {
        [Fact]
        public void DeleteWithNothingTickedSaysSoAndAfterATickSendsThatMailOnly()
        {
            // The tip box must exist in the scene before the delete button is pressed, because its
            // text lands in the box's m_LabelContent label. It is destroyed at the end of the
            // test.
            GameObject tips = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            UIMgr.ShowUISync(UIFlag.ui_mail, null, UIFlag.ui_world);
            Frame();
            // Opening the window asks for the mailbox, and the two-mail reply sets off a
            // GETMAILINFO request. Both are consumed here, so the delete request is the next one
            // read.
            Request(GameMsgType.MSG_C2S_GETMAILBOX);
            Reply(GameMsgType.MSG_S2C_GETMAILBOX, b => b.PutUShort(2), b => Mail(b, 501), b => Mail(b, 502), b => b.PutByte(0));
            Request(GameMsgType.MSG_C2S_GETMAILINFO);

            Tap(UIFlag.ui_mail, "", "OnClickDeleteBtn");
            Assert.Equal("Mail_NothingChosen", tips.transform.Find("m_LabelContent").GetComponent<UILabel>().text);
            tips.SendMessage("OnClickYes");
            MailUI_Item row = UIMgr.GetUIWnd(UIFlag.ui_mail).GetComponentsInChildren<MailUI_Item>()[1];
            row.transform.Find("m_TickBox").gameObject.SendMessage("OnClick");
            Tap(UIFlag.ui_mail, "", "OnClickDeleteBtn");
            tips.SendMessage("OnClickYes");
            // The request holds a count of 1, then the one ticked mail's id.
            NetReadBuffer sent = Request(GameMsgType.MSG_C2S_DELETEMAIL);
            Assert.Equal(1, sent.GetUShort());
            Assert.Equal(row.MailID, sent.GetInt64());
            Object.DestroyImmediate(tips);
        }

        /// <summary>
        /// Writes one mailbox entry in the order the mailbox reply is read: the given id, then
        /// fixed values for every other field.
        /// </summary>
        private static void Mail(NetWriteBuffer b, long id)
        {
            b.PutInt64(id);
            b.PutString("Bella");
            b.PutString("Hi");
            b.PutUInt(1700000000);
            b.PutByte(1);
            b.PutByte(0);
            b.PutInt(0);
            b.PutInt(0);
            b.PutUInt(1800000000);
            b.PutUInt(2001);
        }
    }
}
