using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Studio
{
    public class StudioUI_InteriorCtrlTests : WindowTestBase
    {
        // Entering a group studio that the player hosts, on the shipped studio table's first
        // backdrop: the window lists the theme's two group actions, an action already bought is
        // asked for at once and the backdrop button asks for the theme's next backdrop.
        [Fact]
        public void TheHostListsTheThemesActionsAndAsksForAnActionAndTheNextBackdrop()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            // The scene's font set-up, which the window's small chat measures the studio's tips with.
            GameObject start = Placeholder.SceneObject("GameStart", typeof(GameStart));
            CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
            CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr { RoleID = 1001 };
            try
            {
                // The studio 5 of theme 2, ready, on backdrop 1, action 1 bought, the player its
                // host in place 0.
                Reply(GameMsgType.MSG_S2C_EnterStudioSuc, b => b.PutUInt(5), b => b.PutString("Studio"), b => b.PutByte((byte)StudioType.Multiple),
                    b => b.PutByte((byte)StudioState.Ready), b => b.PutByte(1), b => b.PutInt(3600), b => b.PutUShort(1), b => b.PutByte(1),
                    b => b.PutUShort(1), b => b.PutUInt(1001), b => b.PutString("Tester"), b => b.PutByte(1), b => b.PutByte(0), b => b.PutByte(0),
                    b => b.PutBool(true), b => b.PutByte(0), LogicNet.Zeros(8));
                UIWnd studio = TestWindows.TickUntilShown(UIFlag.ui_studio_interior);
                StudioUI_ActionItem[] rows = TestWindows.Part(studio, "m_StudioUIActionList/m_ItemGrid").GetComponentsInChildren<StudioUI_ActionItem>();
                Assert.Equal(new[] { "01", "02" }, System.Array.ConvertAll(rows, row => row.transform.Find("m_ActionID").GetComponent<UILabel>().text));

                rows[0].SendMessage("OnActionClickEvent");
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_ChangeMovement).GetByte());
                Tap(UIFlag.ui_studio_interior, "", "OnChangeCurtainClickEvent");
                Assert.Equal(2, Request(GameMsgType.MSG_C2S_ChangeCurtain).GetByte());
            }
            finally
            {
                Steps.Ticking(StudioData.QuitStudio());
                CommonLogicData.MainPlayer = null;
                ChatData.ClearChatCache();
                Object.DestroyImmediate(start);
                GlobalValue.s_UIFont = null;
            }
        }
    }
}
