using System;
using System.IO;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Vehicle
{
    public class VehicleDataTests
    {
        // The player rides the shipped table's vehicle 1 in the park: it seats two, so a rider may
        // be invited (the park's vehicle control shows its invite button on this).
        [Fact]
        public void RidingTheShippedVehicleLetsARiderBeInvited()
        {
            InThePark(() =>
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_SYNC_HorseDataNew, Sync(1001, 1));
                Assert.True(VehicleData.CheckCanInvite());
            });
        }

        // Riding it, its model is asked for (its art is missing, so the effect loader's load line
        // names it) and the player moves at the table's speed, 2.5; getting off gives back the
        // walking speed, 1.5.
        [Fact]
        public void RidingTheShippedVehicleLoadsItsModelAndSpeedUntilGettingOff()
        {
            InThePark(() =>
            {
                PlayerMovementMotor motor = CommonLogicData.MainPlayer.gameObject.AddComponent<PlayerMovementMotor>();
                StringWriter log = new StringWriter();
                TextWriter stdout = Console.Out;
                Console.SetOut(log);
                try
                {
                    LogicNet.Deliver(GameMsgType.MSG_S2C_SYNC_HorseDataNew, Sync(1001, 1));
                    MainLogicScope.Run(1);
                    Assert.Contains("EffectLoader Load Error! AssetName : vehicle_1.pre", log.ToString());
                    Assert.Equal(2.5f, motor.m_WalkingSpeed);
                    LogicNet.Deliver(GameMsgType.MSG_S2C_SYNC_HorseDataNew, Sync(0, 0));
                    Assert.Equal(1.5f, motor.m_WalkingSpeed);
                }
                finally
                {
                    Console.SetOut(stdout);
                }
            });
        }

        /// <summary>
        /// The required tables loaded and the main player, 1001, alone in a park; off any vehicle
        /// after the test.
        /// </summary>
        private static void InThePark(Action test)
        {
            MainLogicScope.With(() =>
            {
                Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
                CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
                CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr { RoleID = 1001 };
                AmusementRoomInfo room = new AmusementRoomInfo();
                room.m_PlayerList.Add(new AmusementPlayer { m_RoleId = 1001 });
                AmusementData.SerializeAmusementRoom(room);
                try
                {
                    test();
                }
                finally
                {
                    LogicNet.Deliver(GameMsgType.MSG_S2C_SYNC_HorseDataNew, Sync(0, 0));
                    AmusementData.DestroyRoom();
                    CommonLogicData.MainPlayer = null;
                }
            });
        }

        // The player's own vehicle state in the park (scene 2): the owner and the vehicle, or 0
        // for none.
        private static NetWriteBuffer Sync(uint ownerID, uint vehicleID)
        {
            return LogicNet.Body(b => b.PutUInt(1001), b => b.PutUInt(ownerID), b => b.PutUInt(vehicleID), b => b.PutInt(0), b => b.PutUShort(2));
        }
    }
}
