/*
 * Runs a full scene switch into an amusement room and then plays one interaction through the room
 * window. The test builds the main player and a tips box, then steps the switch coroutine frame by
 * frame. It takes off the requests the new scene sends on entry, then taps through the interaction
 * until the start request goes out. The finally block destroys the tips box, the room and the
 * player and clears the main player, so this static state does not carry into other tests.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Amusement
{
    public class AmusementRoomSceneSwitchTests : WindowTestBase
    {
        // The switch into the park adds its scene (AmusementScene), which gives the players the
        // park's style and walk: an interaction that Nina (2001, within the half unit the player
        // walks up to) accepts has the player walk to her and ask to start it.
        [Fact]
        public void TheParksSceneLetsTheInviterWalkToAnAcceptedInteraction()
        {
            PlayerBase me = AmusementWindowTests.MainPlayerWithSeal();
            // Marked to survive scene loads, so the switch below keeps the main player.
            Object.DontDestroyOnLoad(me.gameObject);
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            try
            {
                AmusementRoomInfo room = new AmusementRoomInfo { m_RoomCapacity = 10, m_RoomCapacityMax = 10 };
                room.m_PlayerList.Add(new AmusementPlayer { m_RoleId = 1001, m_RoleName = "Tester" });
                AmusementPlayer nina = new AmusementPlayer { m_RoleId = 2001, m_RoleName = "Nina", m_fPosX = 0.4f };
                room.m_PlayerList.Add(nina);
                // The switch is a coroutine; each step it yields is followed by one Frame until it
                // has no more steps.
                IEnumerator itor = SceneSwitchMgr.SwitchToScence(new AmusementRoomSceneSwitch(room));
                while (itor.MoveNext())
                {
                    Frame();
                }
                Assert.IsType<AmusementScene>(CSceneBehaviour.Current.CurScene);
                // The entry requests are taken off one by one, so the reads further down see only
                // what the interaction sends.
                Request(GameMsgType.MSG_C2S_AmusementRecommendInteract);
                Request(GameMsgType.MSG_C2S_PickUpItemRefreshInfo);
                // The player's walk tells the server where it stands.
                Request(GameMsgType.MSG_C2S_PlayerMoveTo);
                Request(GameMsgType.MSG_C2S_GetBuffStatus);
                Request(GameMsgType.MSG_C2S_GetPhotoInfoReq);

                UIMgr.GetUIWnd(UIFlag.ui_amusementroom).GetComponent<AmusementUI_Control>().OpenInteractionUI(nina);
                Tap(UIFlag.ui_amusementroom, "m_InteractMainCtrl/m_InteractionCtrl", "OnClickGoodBtn");
                Frame();
                Part<Transform>(UIFlag.ui_amusementroom, "m_InteractMainCtrl/m_InteractionCtrl").GetComponentInChildren<AmusemenInteraction_Item>().SendMessage("OnClickItemSelf");
                // Confirms the tips box raised by choosing the interaction, after which a choose
                // request must have gone out.
                tipsBox.SendMessage("OnClickYes");
                Request(GameMsgType.MSG_C2S_ChooseInteractAction);
                Reply(GameMsgType.MSG_S2C_ChooseRes, b => b.PutByte(0));
                // A choose result of 0 and an acceptance of true are the replies that let the walk
                // and the start request follow; the start request's first byte must be 1.
                Reply(GameMsgType.MSG_S2C_AgreeInteractRequset, b => b.PutByte(0), b => b.PutBool(true));
                Frame();
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_StartInteractRequest).GetByte());
            }
            finally
            {
                Object.DestroyImmediate(tipsBox);
                AmusementData.DestroyRoom();
                CommonLogicData.MainPlayer = null;
                Object.DestroyImmediate(me.gameObject);
            }
        }
    }
}
