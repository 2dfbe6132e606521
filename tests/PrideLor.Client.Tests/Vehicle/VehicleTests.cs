/*
 * Registers the vehicle logic and delivers horse sync messages for a one-guest amusement room,
 * checking that the guest's vehicle and owner follow each message. The room is serialized into
 * AmusementData before delivery and destroyed afterwards.
 */
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Vehicle
{
    public class VehicleTests
    {
        [Fact]
        public void AParkGuestBoardsAndLeavesAVehicle()
        {
            AmusementRoomInfo room = new AmusementRoomInfo();
            AmusementPlayer guest = new AmusementPlayer();
            guest.m_RoleId = 7;
            room.m_PlayerList.Add(guest);
            AmusementData.SerializeAmusementRoom(room);
            NetMsgObserver observer = new NetMsgObserver();
            VehicleLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // The sync carries the guest's role ID 7, so the handler updates that guest.
            LogicNet.Deliver(GameMsgType.MSG_S2C_SYNC_HorseDataNew, Sync(7, 9, 30));
            Assert.Equal(30u, guest.m_nCurVehicleID);
            Assert.Equal(9u, guest.m_nCurVehicleOwnerID);
            // A sync with zero owner and zero vehicle clears the guest's current vehicle.
            LogicNet.Deliver(GameMsgType.MSG_S2C_SYNC_HorseDataNew, Sync(7, 0, 0));
            observer.Disable();
            AmusementData.DestroyRoom();
            Assert.Equal(0u, guest.m_nCurVehicleID);
        }

        /// <summary>
        /// Builds a sync body of role, owner and vehicle IDs, followed by an int and a ushort that
        /// these tests do not check.
        /// </summary>
        private static NetWriteBuffer Sync(uint roleID, uint ownerID, uint vehicleID)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(roleID);
            body.PutUInt(ownerID);
            body.PutUInt(vehicleID);
            body.PutInt(0);
            body.PutUShort(2);
            return body;
        }
    }
}
