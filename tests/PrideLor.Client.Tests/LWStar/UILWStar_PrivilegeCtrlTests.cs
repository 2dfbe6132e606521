/*
 * Drives the LW star event book's privilege tab. OpenEventBook shows the window, answers its
 * affair request with the given entries and returns the tab's path. The tests then tap rows and
 * buttons, check each request the client sends, and check the view each reply brings up. A star
 * player and a placeholder TipsBox stand in for the scene; finally gives a charm sync reply and
 * destroys both.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.LWStar
{
    public class UILWStar_PrivilegeCtrlTests : WindowTestBase
    {
        // Opens the LW star window and answers its event list with the given privileges; gives
        // the event book's path.
        private string OpenEventBook(params System.Action<NetWriteBuffer>[] affairs)
        {
            // Request takes the window's affair request before the reply is given. The frame after
            // the reply lets the book lay out its rows.
            UIMgr.ShowUISync(UIFlag.ui_lwstar, new LWStarParam(true, false, UIFlag.none));
            Request(GameMsgType.MSG_C2S_Affair);
            Frame();
            Reply(GameMsgType.MSG_S2C_AffairResult, affairs);
            Frame();
            // The book is the fourth entry of the window's tab dictionary.
            return "mTabUIDic/m_KVList[3]/m_Value";
        }

        // The event book lists the shipped table's privileges, the lottery locked below its charm
        // level; the like's view asks for its first kind of target, and the party, once opened,
        // shows its view from the server's answer.
        [Fact]
        public void TheBookListsThePrivilegesAndAPartyUsedOpensItsView()
        {
            PlayerBase player = UILWStar_TitleClothTests.StarPlayer(1);
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            try
            {
                // A count of 3, then each affair as a byte and a short: 2 with 3, 11 with 1, and
                // 12 with 1.
                string book = OpenEventBook(b => b.PutUShort(3), b => { b.PutByte(2); b.PutShort(3); }, b => { b.PutByte(11); b.PutShort(1); }, b => { b.PutByte(12); b.PutShort(1); });
                UILWStar_PrivilegeBookItem[] rows = Part<Transform>(UIFlag.ui_lwstar, book + "/mPrivilegeAllCtrl").GetComponentsInChildren<UILWStar_PrivilegeBookItem>();
                Assert.Equal(new[] { "Cheer", "Party", "Lottery" }, System.Array.ConvertAll(rows, r => r.transform.Find("mLabelPrivilegeName").GetComponent<UILabel>().text));
                // Only the third row's view button is disabled, since the star player's charm
                // level is below the one the Lottery needs.
                Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(rows, r => r.transform.Find("mImageBtnView").GetComponent<UIImageButton>().isEnabled));

                rows[0].SendMessage("OnClickDetailBtn");
                NetReadBuffer look = Request(GameMsgType.MSG_C2S_LookPrivilege);
                // The look request carries 2 and the Friend target type.
                Assert.Equal(new byte[] { 2, (byte)ELWStarTargetType.Friend }, new[] { look.GetByte(), look.GetByte() });

                rows[1].SendMessage("OnClickDetailBtn");
                Tap(UIFlag.ui_lwstar, book + "/mPartyCtrl", "OnClickOpenBtn");
                // The use request goes out only after Yes on the TipsBox confirms it. It carries
                // role id 1001 and 11.
                tipsBox.SendMessage("OnClickYes");
                NetReadBuffer use = Request(GameMsgType.MSG_C2S_UsePrivilege);
                Assert.Equal(1001u, use.GetUInt());
                Assert.Equal(11, use.GetByte());
                // A success result (0) for 11 makes the client ask for role 1001's party info. The
                // party view stays hidden until that answer comes.
                Reply(GameMsgType.MSG_S2C_UsePrivilegeResult, b => b.PutByte(0), b => b.PutByte(11));
                Assert.Equal(1001u, Request(GameMsgType.MSG_C2S_LWStar_GetPartyInfoReq).GetUInt());
                Assert.False(Part<Transform>(UIFlag.ui_lwstar, book + "/mPartyViewCtrl").gameObject.activeSelf);
                // Thirteen zero bytes and an empty list are enough for the view to show with its
                // title.
                Reply(GameMsgType.MSG_S2C_LWStar_GetPartyInfoRes, LogicNet.Zeros(13), b => b.PutUShort(0));
                Assert.Equal("Party", Part<UILabel>(UIFlag.ui_lwstar, book + "/mPartyViewCtrl/mLblTitle").text);
            }
            finally
            {
                // Given in finally on every exit, with zero values.
                Reply(GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes, b => b.PutByte(0), b => b.PutInt(0));
                Object.DestroyImmediate(tipsBox);
                Object.DestroyImmediate(player.gameObject);
            }
        }

        // After a party used from its popup, a use made from the my-events list asks for that
        // list again, not for the party's view.
        [Fact]
        public void AUseFromMyEventsAfterAPopupsUseAsksForMyEventsAgain()
        {
            PlayerBase player = UILWStar_TitleClothTests.StarPlayer(1);
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            try
            {
                string book = OpenEventBook(b => b.PutUShort(1), b => { b.PutByte(11); b.PutShort(1); });
                // The second row is the party's, as in the test above.
                Part<Transform>(UIFlag.ui_lwstar, book + "/mPrivilegeAllCtrl").GetComponentsInChildren<UILWStar_PrivilegeBookItem>()[1].SendMessage("OnClickDetailBtn");
                Tap(UIFlag.ui_lwstar, book + "/mPartyCtrl", "OnClickOpenBtn");
                tipsBox.SendMessage("OnClickYes");
                Request(GameMsgType.MSG_C2S_UsePrivilege);
                Reply(GameMsgType.MSG_S2C_UsePrivilegeResult, b => b.PutByte(0), b => b.PutByte(11));
                Request(GameMsgType.MSG_C2S_LWStar_GetPartyInfoReq);
                // Checking the my-events toggle makes the client ask for that list.
                Part<Transform>(UIFlag.ui_lwstar, book).SendMessage("OnCheckMyBtn", true);
                Frame();
                Request(GameMsgType.MSG_C2S_MyAffair);
                // A use sent with its last flag true stands for a use from the my-events list. Its
                // success must bring a new MyAffair request, not a party info request.
                LWStarMsgSender.SendUsePrivilege(11, 9, 0, true);
                Request(GameMsgType.MSG_C2S_UsePrivilege);
                Reply(GameMsgType.MSG_S2C_UsePrivilegeResult, b => b.PutByte(0), b => b.PutByte(11));
                Request(GameMsgType.MSG_C2S_MyAffair);
            }
            finally
            {
                Reply(GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes, b => b.PutByte(0), b => b.PutInt(0));
                Object.DestroyImmediate(tipsBox);
                Object.DestroyImmediate(player.gameObject);
            }
        }
    }
}
