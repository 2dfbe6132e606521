/*
 * Opens the carpool invite window for a wedding room with one guest, then taps that guest's row to
 * tick and untick it around presses of the invite button. The guest is added to the static wedding
 * player list and removed in finally.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Vehicle
{
    public class Vehicle_InviteWndTests : WindowTestBase
    {
        /// <summary>
        /// Path of the only invite row; every tick and untick taps it.
        /// </summary>
        private const string Row = "m_InviteList/m_SimpleGrid/Vehicle_InviteItem(Clone)";

        // A rider's box ticked and unticked again leaves no rider: the invite shows its tip and
        // sends nothing; ticked again, the invite sends the rider.
        [Fact]
        public void AnUntickedRiderIsNotInvitedAndATickedOneIs()
        {
            PlayerBase nina = new GameObject("Nina").AddComponent<PlayerBase>();
            nina.RoleAttr = new PlayerAttr { RoleID = 2001, RoleName = "Nina" };
            MyWeddingRoomData.m_WeddingPlayer.Add(nina);
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_vehicleinvite, SceneMove.WeddingOut);
                Frame();
                Tap(UIFlag.ui_vehicleinvite, Row, "OnClick");
                Tap(UIFlag.ui_vehicleinvite, Row, "OnClick");
                // With the box unticked, the invite press shows exactly one tip box.
                Tap(UIFlag.ui_vehicleinvite, "", "OnClickInviteBtn");
                Assert.Single(TestWindows.Boxes);

                Tap(UIFlag.ui_vehicleinvite, Row, "OnClick");
                Tap(UIFlag.ui_vehicleinvite, "", "OnClickInviteBtn");
                // The request holds a count of 1 and then the ticked guest's role ID 2001.
                NetReadBuffer request = Request(GameMsgType.MSG_C2S_InviteCarpoolVehicle);
                Assert.Equal(1, request.GetUShort());
                Assert.Equal(2001u, request.GetUInt());
            }
            finally
            {
                MyWeddingRoomData.m_WeddingPlayer.Remove(nina);
            }
        }
    }
}
