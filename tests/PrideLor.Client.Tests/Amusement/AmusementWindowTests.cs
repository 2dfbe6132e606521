/*
 * Tests that drive the amusement park window through simulated server traffic. Each test sets up a
 * main player (1001) holding a seal item and serializes a room of other guests into AmusementData.
 * It then opens the park window and takes the requests the window sends as it opens. Server
 * replies are then fed in and window parts are tapped, and the tests check the requests sent back
 * and what the window or player shows. The main player and the room are static, so every test
 * clears both in its finally, whether its asserts pass or not.
 */
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Amusement
{
    public class AmusementWindowTests : WindowTestBase
    {
        // The main player (1001), who owns the seal an interaction costs, the tables loaded.
        internal static PlayerBase MainPlayerWithSeal()
        {
            // The required resources are loaded before any item info is added; the menus checked
            // below list entries from these loaded tables.
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            // Item type 30001, whose first class byte marks it expendable; the other two bytes are
            // kept as given.
            CItemInfo seal = new CItemInfo { m_nType = 30001, m_strName = "Seal", m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Expendable, 10, 0 } };
            StaticData.ItemDataMgr.AddItemInfo(seal);
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr { RoleID = 1001 };
            player.RoleItem = new PlayerItem();
            // The seal is put into the expendable bag column at index 0, so the player holds it
            // when an interaction is asked.
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_Expandable, 0, CItemBase.CreateItem(seal));
            // The main player is static and shared, so each test sets it back to null in its
            // finally.
            CommonLogicData.MainPlayer = player;
            return player;
        }

        // The park with Nina (2001) a step from the player.
        private static AmusementPlayer EnterPark()
        {
            MainPlayerWithSeal();
            AmusementRoomInfo room = new AmusementRoomInfo();
            AmusementPlayer nina = new AmusementPlayer { m_RoleId = 2001, m_RoleName = "Nina", m_fPosX = 1f };
            room.m_PlayerList.Add(nina);
            // The room is serialized into AmusementData, where later replies find Nina by her id
            // 2001.
            AmusementData.SerializeAmusementRoom(room);
            return nina;
        }

        // The park's window, and the requests it makes as it opens (Nina's photo among them).
        private void ShowPark()
        {
            // Every test sets the room up before calling this. The frame lets the window finish
            // opening, and the four requests it sends are taken here so that later Request calls
            // read only what the test's own actions send.
            UIMgr.ShowUISync(UIFlag.ui_amusementroom, null);
            Frame();
            Request(GameMsgType.MSG_C2S_AmusementRecommendInteract);
            Request(GameMsgType.MSG_C2S_PickUpItemRefreshInfo);
            Request(GameMsgType.MSG_C2S_GetBuffStatus);
            Request(GameMsgType.MSG_C2S_GetPhotoInfoReq);
        }

        // The interaction menu lists the shipped table's two intimate interactions (the room's
        // recommendation first on its own tab); one asked of Nina reaches the server, and Nina's
        // own request shows its accept box, whose yes answers it.
        [Fact]
        public void TheMenuListsTheTablesInteractionsAndOneIsAskedAndAnotherAnswered()
        {
            AmusementPlayer nina = EnterPark();
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            try
            {
                ShowPark();
                // The recommendation reply holds a count of 1 and one entry (5, then interaction
                // 2). The list then reads 2 first and the table's 1 after it: {2, 1}.
                Reply(GameMsgType.MSG_S2C_AmusementRecommendInteractResult, b => b.PutUShort(1), b => { b.PutInt(5); b.PutByte(2); });
                Assert.Equal(new byte[] { 2, 1 }, AmusementData.InteractActionList.ConvertAll(info => info.ID).ToArray());

                // The menu is opened on Nina directly through the window's control, and the good
                // tab is then tapped to list the table's interactions.
                UIMgr.GetUIWnd(UIFlag.ui_amusementroom).GetComponent<AmusementUI_Control>().OpenInteractionUI(nina);
                Tap(UIFlag.ui_amusementroom, "m_InteractMainCtrl/m_InteractionCtrl", "OnClickGoodBtn");
                Frame();
                AmusemenInteraction_Item[] rows = Part<Transform>(UIFlag.ui_amusementroom, "m_InteractMainCtrl/m_InteractionCtrl").GetComponentsInChildren<AmusemenInteraction_Item>();
                Assert.Equal(2, rows.Length);
                // Picking the first row raises a confirm in the TipsBox placeholder. Its yes sends
                // the choose request, carrying Nina's id (2001) and interaction 1.
                rows[0].SendMessage("OnClickItemSelf");
                tipsBox.SendMessage("OnClickYes");
                NetReadBuffer choose = Request(GameMsgType.MSG_C2S_ChooseInteractAction);
                Assert.Equal(2001u, choose.GetUInt());
                Assert.Equal(1, choose.GetByte());

                // Nina's own request is her id, interaction 2 and true. The yes of the accept box
                // it shows answers with the agree request.
                Reply(GameMsgType.MSG_S2C_InteractRequest, b => b.PutUInt(2001), b => b.PutByte(2), b => b.PutBool(true));
                Tap(UIFlag.ui_amusementroom, "m_InteractMainCtrl/m_PrefabInteractAccept/m_Parent/AmusementUI_InteractAccept(Clone)", "OnClickYes");
                NetReadBuffer agree = Request(GameMsgType.MSG_C2S_AgreeInteractRequest);
                // The first byte is read past unchecked; the answer's flag and name come after it.
                agree.GetByte();
                Assert.True(agree.GetBool());
                Assert.Equal("Kiss", agree.GetPerfixString());
            }
            finally
            {
                // The placeholder, the room and the main player are all cleared, even when an
                // assert fails.
                Object.DestroyImmediate(tipsBox);
                AmusementData.DestroyRoom();
                CommonLogicData.MainPlayer = null;
            }
        }

        // An interaction between two other dancers does not mark the player as interacting.
        [Fact]
        public void OthersInteractionLeavesThePlayerNotInteracting()
        {
            EnterPark();
            try
            {
                ShowPark();
                // Both ids (2001, 2002) differ from the main player's 1001. The two frames let the
                // window act on the start before the flag is checked.
                Reply(GameMsgType.MSG_S2C_SyncOtherStartInteract, b => b.PutUInt(2001), b => b.PutUInt(2002), b => b.PutByte(2));
                Frame();
                Frame();
                Assert.False(AmusementData.m_IsInteracting);
            }
            finally
            {
                AmusementData.DestroyRoom();
                CommonLogicData.MainPlayer = null;
            }
        }

        // The emoji menu lists the shipped table's two emojis; the dice sent shows over the player
        // at the server's throw, and Nina's heart over her.
        [Fact]
        public void TheEmojiMenuListsTheTablesEmojisAndEachShowsOverItsSender()
        {
            EnterPark();
            // Nina gets an avatar with id 2001 so that the heart sync has someone to show over.
            PlayerBase nina = new GameObject("nina").AddComponent<PlayerBase>();
            nina.RoleAttr = new PlayerAttr { RoleID = 2001 };
            try
            {
                // Both avatars have their physics created, ticked to the end, before the window
                // opens.
                Steps.Ticking(CommonLogicData.MainPlayer.CreatePhysics(false, PhysicsType.Player));
                Steps.Ticking(nina.CreatePhysics(false, PhysicsType.Player));
                ShowPark();
                EmojiList menu = UIMgr.GetUIWnd(UIFlag.ui_amusementroom).GetComponentInChildren<EmojiList>();
                menu.SendMessage("OnClickMenuBtn");
                Frame();
                EmojiItem[] emojis = menu.GetComponentsInChildren<EmojiItem>();
                Assert.Equal(2, emojis.Length);

                // The second emoji is the digital dice: the request carries 2 and the dice type.
                emojis[1].OnClickEmoji();
                NetReadBuffer sent = Request(GameMsgType.MSG_C2S_SendHeadEmoji);
                Assert.Equal(2u, sent.GetUInt());
                Assert.Equal((byte)EmojiType.DigitalDice, sent.GetByte());
                // The server's throw is 3, which gives "emoji_dice3" over the main player. The
                // sync (2001, emoji 1, value 0) gives Nina her heart.
                Reply(GameMsgType.MSG_S2C_SendHeadEmoji, b => b.PutByte(0), b => b.PutUInt(2), b => b.PutUShort(3));
                Reply(GameMsgType.MSG_S2C_SyncHeadEmoji, b => b.PutUInt(2001), b => b.PutUInt(1), b => b.PutUShort(0));

                Assert.Equal("emoji_dice3", ShownEmoji(CommonLogicData.MainPlayer));
                Assert.Equal("emoji_heart", ShownEmoji(nina));
            }
            finally
            {
                // Nina's avatar is destroyed along with the room and the main player.
                Object.DestroyImmediate(nina.gameObject);
                AmusementData.DestroyRoom();
                CommonLogicData.MainPlayer = null;
            }
        }

        // On a same-sex solo item the invite button offers the guests of the player's sex (Nina,
        // as the girl the player is, not Tom), and the one chosen is sent as a device invite.
        [Fact]
        public void TheSameSexItemsInviteOffersTheGuestsOfThePlayersSex()
        {
            MainPlayerWithSeal();
            AmusementRoomInfo room = new AmusementRoomInfo();
            // Nina is female and Tom male; only the guest whose sex matches the player's should be
            // offered.
            room.m_PlayerList.Add(new AmusementPlayer { m_RoleId = 2001, m_RoleName = "Nina", m_RoleSex = (byte)Sex_Type.Female });
            room.m_PlayerList.Add(new AmusementPlayer { m_RoleId = 2002, m_RoleName = "Tom", m_RoleSex = (byte)Sex_Type.Male });
            AmusementData.SerializeAmusementRoom(room);
            GameObject scene = new GameObject("scene");
            try
            {
                ShowPark();
                // The scene behaviour is added after the window opens. The swing under it is index
                // 1, which m_MeItemIndex then names as the player's item.
                scene.AddComponent<CSceneBehaviour>();
                SceneItem swing = new GameObject("swing").AddComponent<SceneItem>();
                swing.transform.parent = scene.transform;
                swing.SetIndex(1);
                swing.InviteType = ISceneItemInviteType.INVITE_TYPE_SOLO_SAME_SEX;
                AmusementData.m_MeItemIndex = 1;
                // The switch to the device UI brings up the invite button tapped next.
                StaticData.AmusementMgr.ChangeToDeviceUI(BehaviourUIType.OnDeviceUI);
                Tap(UIFlag.ui_amusementroom, "", "OnClickInviteBtn");
                Frame();
                AmusementUI_InviteItem[] rows = Part<Transform>(UIFlag.ui_amusementroom, "m_Invite").GetComponentsInChildren<AmusementUI_InviteItem>();
                // Only 2001 is offered: Tom (2002) is filtered out by sex.
                Assert.Equal(new uint[] { 2001 }, System.Array.ConvertAll(rows, row => row.m_RoleID));

                // Picking Nina's row and confirming sends the invite action with her id.
                rows[0].SendMessage("OnClick", rows[0].gameObject);
                Tap(UIFlag.ui_amusementroom, "m_Invite", "OnClickConfimInvite");
                NetReadBuffer invite = Request(GameMsgType.MSG_C2S_DoAmusementAction);
                Assert.Equal(AmusementAction.Invite, invite.GetByte());
                Assert.Equal(2001u, invite.GetUInt());
            }
            finally
            {
                // The scene object and the swing under it are destroyed with it.
                Object.DestroyImmediate(scene);
                AmusementData.DestroyRoom();
                CommonLogicData.MainPlayer = null;
            }
        }

        /// <summary>
        /// The private m_EmojiName field is read by reflection, giving the name the player's
        /// PlayerEmoji last showed.
        /// </summary>
        private static string ShownEmoji(PlayerBase player)
        {
            PlayerEmoji emoji = player.GetComponentInChildren<PlayerEmoji>();
            return (string)typeof(PlayerEmoji).GetField("m_EmojiName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(emoji);
        }
    }
}
