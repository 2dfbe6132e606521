/*
 * Opens the medal window and walks its two lists: the worn medals, fed by the MEDAL_INIT reply,
 * and the getting tab, fed by a condition reply. In both cases the window asks GetMedalInfo for
 * the ids it lacks. The rows show names only after MedalInfoReply answers.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Medal
{
    public class MedalWindowTests : WindowTestBase
    {
        /// <summary>
        /// Paths from the window root to the first row of each list; the (Clone) parts are the
        /// prefabs instantiated at run time.
        /// </summary>
        private const string EquipRow = "m_MedalEquip/m_medalEquipList/m_Grid/MedalUI_MedalEquipUnit(Clone)/m_selfGrid/m_preItem(Clone)/";
        private const string GettingRow = "m_GettingMedal/m_medalGettingList/m_Grid/m_preItem(Clone)/";

        private static void MedalInfoReply(int id, string name)
        {
            // A one-entry medal info reply whose icon name is built from the id, for example
            // icon_101.
            Reply(GameMsgType.MSG_S2C_GET_MEDALINFO, b => b.PutUShort(1), b => b.PutInt(id), b => b.PutInt(1),
                b => b.PutString(name), b => b.PutString("icon_" + id), b => b.PutByte(1));
        }

        [Fact]
        public void TheWornMedalsAndTheMedalsToGetShowTheirRepliesRows()
        {
            // The init reply is delivered before the window opens, so the window starts with medal
            // 101 to show.
            Reply(GameMsgType.MSG_S2C_MEDAL_INIT, b => b.PutUShort(1), b => b.PutByte(1), b => b.PutInt(101),
                b => b.PutUShort(1), b => b.PutInt(101));
            UIMgr.ShowUISync(UIFlag.ui_medal, null, UIFlag.ui_world);
            Frame();
            Request(GameMsgType.MSG_C2S_GetMedalScore);
            // The score request comes first. The info request follows and carries the one id the
            // window has no info for.
            NetReadBuffer ids = Request(GameMsgType.MSG_C2S_GetMedalInfo);
            Assert.Equal(1, ids.GetUShort());
            Assert.Equal(101, ids.GetInt());
            MedalInfoReply(101, "Worn");
            Assert.Equal("Worn", Part<UILabel>(UIFlag.ui_medal, EquipRow + "m_txtName").text);

            Tap(UIFlag.ui_medal, "", "OnClickGettingTab");
            Frame();
            Request(GameMsgType.MSG_C2S_GET_MEDALCONDITIONINFO);
            // One condition entry for medal 201, with two int fields of 10 and a false flag. For
            // this entry the test expects the get button to be enabled.
            Reply(GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO, b => b.PutUShort(1), b => b.PutInt(11), b => b.PutInt(201),
                b => b.PutByte(0), b => b.PutUShort(0), b => b.PutInt(10), b => b.PutInt(10), b => b.PutBool(false));
            Request(GameMsgType.MSG_C2S_GetMedalInfo);
            MedalInfoReply(201, "Level ten");
            Assert.Equal("Level ten", Part<UILabel>(UIFlag.ui_medal, GettingRow + "m_txtTitle").text);
            Assert.True(Part<UIImageButton>(UIFlag.ui_medal, GettingRow + "m_btnGet").isEnabled);
        }
    }
}
