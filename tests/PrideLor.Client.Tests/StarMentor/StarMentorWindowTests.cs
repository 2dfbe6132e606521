/*
 * Walks the star mentor window from its stage list through a stage, a friend invite and the start.
 * Each request the window sends is read and answered with a reply built field by field. The brief
 * info reply is delivered before the window opens, so its single stage item is there at the first
 * frame. The main player is a bare PlayerBase that has only a role name. The finally block clears
 * and destroys it, so other tests see no main player.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.StarMentor
{
    public class StarMentorWindowTests : WindowTestBase
    {
        /// <summary>
        /// Both sub-window paths are clones placed under the first and second entries of
        /// m_AllBehaviors.
        /// </summary>
        private const string Stage = "m_AllBehaviors[0]/m_TransParent/UIStarMentorStage(Clone)";
        private const string Invite = "m_AllBehaviors[1]/m_TransParent/UIStarMentorInvite(Clone)";

        // A stage opens from its item in the star mentor's sub-window of the stage; a friend
        // picked from the invite sub-window is asked, and the host's start goes to the server.
        [Fact]
        public void AStageOpensFromItsItemInvitesAFriendAndStarts()
        {
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr { RoleName = "Tester" };
            CommonLogicData.MainPlayer = player;
            try
            {
                Reply(GameMsgType.MSG_S2C_GetParcloseBriefInfoResult, b => b.PutUInt(0), b => b.PutUInt(uint.MaxValue),
                    b => b.PutUShort(1), b => b.PutInt(1), b => b.PutBool(true), b => b.PutInt(0), b => b.PutUShort(0));
                UIMgr.ShowUISync(UIFlag.ui_starmentor, null);
                Frame();
                Tap(UIFlag.ui_starmentor, "m_StageItems[0]", "OnClick");
                // The detail request carries the stage id 1 taken from the brief reply.
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_GetParcloseDetailedInfo).GetInt());
                Reply(GameMsgType.MSG_S2C_GetParcloseDetailedInfoResult, b => b.PutInt(1), b => b.PutUInt(1), b => b.PutUInt(1),
                    b => b.PutString("Stage1"), b => b.PutUInt(1), b => b.PutUInt(1), b => b.PutUShort(0), b => b.PutString(string.Empty));
                // A room creation request follows the detail reply. It is read before the frame
                // that fills in the stage title.
                Request(GameMsgType.MSG_C2S_NewCreateRoom);
                Frame();
                Assert.Equal("Stage1", Part<UILabel>(UIFlag.ui_starmentor, Stage + "/m_LblTitle").text);

                Tap(UIFlag.ui_starmentor, Stage + "/m_Players[1]", "OnClick");
                Request(GameMsgType.MSG_C2S_InvitingFriend);
                Reply(GameMsgType.MSG_S2C_FriendList, b => b.PutUShort(1), b => b.PutUInt(2001), b => b.PutString("Anna"), b => b.PutInt(2));
                Frame();
                // The friend row exists only after the friend list reply and a frame. It is
                // clicked directly and then confirmed.
                UIStarMentorInvitePlayer friend = Part<UIStarMentorInvite>(UIFlag.ui_starmentor, Invite).GetComponentInChildren<UIStarMentorInvitePlayer>();
                friend.SendMessage("OnClick");
                Tap(UIFlag.ui_starmentor, Invite, "OnClickConfirm");
                // Confirming sends two requests that both carry the friend's id 2001: a photo
                // request first, then the selection.
                Assert.Equal(2001u, Request(GameMsgType.MSG_C2S_GetPhotoInfoReq).GetUInt());
                Assert.Equal(2001u, Request(GameMsgType.MSG_C2S_SelectFriend).GetUInt());

                // The start tap goes to the stage sub-window, and the start room request is read.
                Tap(UIFlag.ui_starmentor, Stage, "OnClickStart");
                Request(GameMsgType.MSG_C2S_StartRoom);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                Object.DestroyImmediate(player.gameObject);
            }
        }
    }
}
