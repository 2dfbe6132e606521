/*
 * Drives the mail writer and the mailbox logic through the test network, then checks what goes
 * onto the wire and what comes back. The writer test opens the window with a reply parameter. It
 * reads each send request back from the WindowServer in field order and feeds SENDMAIL results
 * through LogicNet.Deliver, checking the tip key and whether the window stays open. The mailbox
 * test registers MailLogic on its own observer, delivers a two-mail GETMAILBOX body and reads the
 * sorted list back from MailData.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mail;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Mail
{
    public class MailTests
    {
        [Fact]
        public void AReplyGoesToTheSendersIdAnotherNameIsLookedUpAndASentMailClosesTheWriter()
        {
            using (WindowServer server = new WindowServer())
            {
                // The parameter carries both a role id and a name, so a reply goes out with id 7.
                // A name typed into the receiver box later goes out with id 0 instead.
                MailWriterParam param = new MailWriterParam();
                param.m_RoleId = 7;
                param.m_RoleName = "Amy";
                param.m_DefaultTitle = "Re: hi";
                MailWriterUI_Ctrl wnd = TestWindows.Show<MailWriterUI_Ctrl>(UIFlag.ui_mailwriter, param);
                // One tick lets the window fill its inputs from the parameter before the title is
                // read.
                Engine.Tick(0.01f);
                Assert.Equal("Re: hi", TestWindows.Part<UIInput>(wnd, "m_InputTitle").text);
                TestWindows.Part<UIInput>(wnd, "m_InputContent").text = "hello";
                wnd.gameObject.SendMessage("OnClickSendBtn");
                // The send request is read field by field: receiver id, receiver name, title,
                // content. Each Get advances the buffer, so the asserts must stay in this order.
                NetReadBuffer sent = server.Next(GameMsgType.MSG_C2S_SENDMAIL);
                Assert.Equal(7u, sent.GetUInt());
                Assert.Equal("Amy", sent.GetPerfixString());
                Assert.Equal("Re: hi", sent.GetPerfixString());
                Assert.Equal("hello", sent.GetPerfixString());

                // A failed result shows its own tip key and leaves the writer open, which the
                // sends that follow depend on.
                LogicNet.Deliver(GameMsgType.MSG_S2C_SENDMAIL, Body((byte)SendMailResult.CannotSend));
                Assert.Equal("Mail_SendFail37", server.Tip());
                // With an empty receiver the writer only shows a tip and sends nothing, so the
                // next server.Next meets the request for the retyped name.
                TestWindows.Part<UIInput>(wnd, "m_InputReceiver").text = string.Empty;
                wnd.gameObject.SendMessage("OnClickSendBtn");
                Assert.Equal("Mail_NoReceiver", server.Tip());
                TestWindows.Part<UIInput>(wnd, "m_InputReceiver").text = "Bob";
                wnd.gameObject.SendMessage("OnClickSendBtn");
                sent = server.Next(GameMsgType.MSG_C2S_SENDMAIL);
                // The id is 0 once the receiver no longer matches the parameter's name, so the
                // name has to be looked up.
                Assert.Equal(0u, sent.GetUInt());
                Assert.Equal("Bob", sent.GetPerfixString());

                LogicNet.Deliver(GameMsgType.MSG_S2C_SENDMAIL, Body((byte)SendMailResult.SendMailSuc));
                Assert.Equal("Mail_SendSuc", server.Tip());
                // Only the success result closes the writer.
                Assert.False(UIMgr.IsUIShowing(UIFlag.ui_mailwriter));
            }
        }

        /// <summary>
        /// Builds a SENDMAIL reply body that holds nothing but the one result byte.
        /// </summary>
        private static NetWriteBuffer Body(byte result)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(result);
            return body;
        }

        [Fact]
        public void MailBoxReplyListsTheNewestMailFirst()
        {
            // A fresh observer holds only MailLogic's handlers. Enabling it lets Deliver reach
            // them, and disabling it afterwards keeps them away from other tests.
            NetMsgObserver observer = new NetMsgObserver();
            MailLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // The body is a mail count of 2, then each mail's fields, then one trailing byte.
            body.PutUShort(2);
            foreach (uint sendTime in new uint[] { 100, 200 })
            {
                // The id and the uint after the title both take the send time, so mails 100 and
                // 200 carry times 100 and 200. The sorted list must therefore come out as 200,
                // then 100.
                body.PutInt64(sendTime);
                body.PutString("sender");
                body.PutString("title");
                body.PutUInt(sendTime);
                body.PutByte(0);
                body.PutByte(0);
                body.PutInt(0);
                body.PutInt(0);
                body.PutUInt(0);
                body.PutUInt(0);
            }
            body.PutByte(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GETMAILBOX, body);
            observer.Disable();
            List<MailBaseInfo> mails = MailData.GetBaseMailsSorted();
            Assert.Equal(new long[] { 200, 100 }, mails.ConvertAll(mail => mail.m_nMailID).ToArray());
        }
    }
}
