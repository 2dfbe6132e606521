/*
 * Opens the red-envelope window and answers its list request with two envelopes. It checks that
 * each row fills the sender label under the background of its state. Tapping the second row then
 * sends an open request for that envelope, and the open result shows the money label on that row
 * only.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.RedEnvelope
{
    public class RedEnvelopeWindowTests : WindowTestBase
    {
        [Fact]
        public void TheWindowListsTheEnvelopesAndARowOpensItsOwn()
        {
            UIMgr.ShowUISync(UIFlag.ui_redenvelope, null, UIFlag.ui_world);
            // Opening the window sends the list request, which is read before the reply is given.
            Request(GameMsgType.MSG_C2S_GetRedEnvelopeList);
            Frame();
            // The reply has two flags and a count of 2, then each envelope's ID, sender, two flags
            // and a zero uint; only Ann's second flag is true.
            Reply(GameMsgType.MSG_S2C_GetRedEnvelopeListResult, b => b.PutBool(false), b => b.PutBool(true), b => b.PutUShort(2),
                b => { b.PutUInt(1); b.PutString("Lily"); b.PutBool(false); b.PutBool(false); b.PutUInt(0); },
                b => { b.PutUInt(2); b.PutString("Ann"); b.PutBool(false); b.PutBool(true); b.PutUInt(0); });
            RedEnvelope_Item[] rows = UIMgr.GetUIWnd(UIFlag.ui_redenvelope).GetComponentsInChildren<RedEnvelope_Item>();
            Assert.Equal(2, rows.Length);
            // Each row's sender line is the one of its state's background: the new one's, the taken one's.
            Assert.NotEmpty(rows[0].transform.Find("m_ArrayBg[0]/m_LabelSenderName").GetComponent<UILabel>().text);
            Assert.NotEmpty(rows[1].transform.Find("m_ArrayBg[1]/m_LabelSenderName").GetComponent<UILabel>().text);

            rows[1].SendMessage("OnClickItem");
            // The tapped row asks to open its own envelope, ID 2.
            Assert.Equal(2u, Request(GameMsgType.MSG_C2S_OpenRedEnvelope).GetUInt());
            // The result names envelope 2, so only row 1 shows its money label and row 0 does not.
            Reply(GameMsgType.MSG_S2C_OpenRedEnvelopeResult, b => b.PutUInt(2), b => b.PutUInt(0), b => b.PutUInt(1), b => b.PutUInt(88), b => b.PutUInt(0));
            Assert.True(rows[1].transform.Find("m_LabelGetMoney").gameObject.activeSelf);
            Assert.False(rows[0].transform.Find("m_LabelGetMoney").gameObject.activeSelf);
        }
    }
}
