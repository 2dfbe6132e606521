using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Amusement
{
    public class AmusementLogicTests
    {
        [Fact]
        public void CollisionConfigSetsTheParkDistances()
        {
            NetMsgObserver observer = new NetMsgObserver();
            AmusementLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(6);
            body.PutUInt(3);
            body.PutUInt(2);
            body.PutFloat(0.5f);
            body.PutFloat(0.25f);
            LogicNet.Deliver(GameMsgType.MSG_S2C_CollisionConfig, body);
            observer.Disable();
            Assert.Equal(6f, AmusementData.s_VictorDistance);
            Assert.Equal(3f, AmusementData.s_LoserDistance);
        }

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
            LogicNet.Deliver(GameMsgType.MSG_S2C_SYNC_HorseDataNew, Sync(7, 9, 30));
            Assert.Equal(30u, guest.m_nCurVehicleID);
            Assert.Equal(9u, guest.m_nCurVehicleOwnerID);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SYNC_HorseDataNew, Sync(7, 0, 0));
            observer.Disable();
            AmusementData.DestroyRoom();
            Assert.Equal(0u, guest.m_nCurVehicleID);
        }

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
