/*
 * Receives the server's vehicle state sync and passes it to VehicleData: RegistNetMessage hooks
 * OnSyncVehicleState to MSG_S2C_SYNC_HorseDataNew, and each message boards or unloads one role in
 * the given scene.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Logic.Vehicle;

namespace PrideLor.Client.Logic.Vehicle {
    /// <summary>
    /// 载具
    /// </summary>
    public class VehicleLogic : BaseLogic {
        public VehicleLogic(NetMsgObserver netObserver)
            : base(netObserver) {
        }

        public override void RegistNetMessage() {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SYNC_HorseDataNew, new NetMsgProcessor(OnSyncVehicleState));
        }

        /// <summary>
        /// 创建载具逻辑对象
        /// </summary>
        public static VehicleLogic CreateLogic(NetMsgObserver netObserver) {
            return new VehicleLogic(netObserver);
        }

        private void OnSyncVehicleState(GameMsgBase msg) {
            GameMsg_S2C_SyncPlayerVehicleState _msg = msg as GameMsg_S2C_SyncPlayerVehicleState;
            if (_msg != null) {
                // Boarding needs both owner and vehicle IDs to be nonzero; any other combination
                // counts as leaving, with checkDic true so the rider map is updated as well.
                if (_msg.m_nOwnerID != 0 && _msg.m_nVehicleID != 0) {
                    // 加载载具
                    VehicleData.PlayerOnVehicle(_msg.m_nRoleID, _msg.m_nOwnerID, _msg.m_nVehicleID, _msg.m_nVehiclePos, _msg.m_nSceneID);
                } else {
                    // 取消载具
                    VehicleData.PlayerOffVehicle(_msg.m_nRoleID, _msg.m_nSceneID, true);
                }
            }
        }
    }
}
