/*
 * Shows the personal board with a main player at constellation 3, then lets a successful change
 * reply carrying 11 reach it. The shown label must then read Constellation11.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Role
{
    public class RoleWindowTests : WindowTestBase
    {
        [Fact]
        public void TheShownBoardTakesTheConstellationTheServerChangedTo()
        {
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr();
            player.RoleAttr.Constellation = 3;
            player.RoleAttr.IsCanChangeXingzuo = true;
            CommonLogicData.MainPlayer = player;
            GameObject board = Placeholder.SceneObject("board", typeof(PersonalBoard_MainControl));
            Transform boardControl = board.transform.Find("m_BoardControl");
            boardControl.gameObject.SendMessage("OnClickShowBtn");
            Reply(GameMsgType.MSG_S2C_ChangeConstellationRes, b => b.PutByte((byte)ChangeConstellationResult.CHANGECONSTELLATION_SUCCESS),
                b => b.PutString("2001-2-28"), b => b.PutByte(11));
            // The label is read before the main player and the objects are torn down, and asserted
            // only after, so a failed assert leaves nothing behind.
            string shown = boardControl.Find("m_PersonInfo/m_LabelConstellation").GetComponent<UILabel>().text;
            CommonLogicData.MainPlayer = null;
            Object.DestroyImmediate(board);
            Object.DestroyImmediate(player.gameObject);
            Assert.Equal("Constellation11", shown);
        }
    }
}
