/*
 * Incoming vehicle messages: one reports a player's vehicle state with its owner, vehicle ID,
 * position and scene, and one returns a carpool invitation result. Both read the buffer in field
 * declaration order and return true without checking the values.
 */
namespace PrideLor.Client.Network.Vehicle
{
    public class GameMsg_S2C_SyncPlayerVehicleState : GameMsgBase
    {
        public uint   m_nRoleID;                // 用户的RoleID
        public uint   m_nOwnerID;               // 坐骑拥有者
        public uint   m_nVehicleID;             // 坐骑的ID
        public int    m_nVehiclePos;            // 坐骑的位置
        public ushort   m_nSceneID;             // 所在地图

        public GameMsg_S2C_SyncPlayerVehicleState() : base(GameMsgType.MSG_S2C_SYNC_HorseDataNew) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nOwnerID = DataIn.GetUInt();
            m_nVehicleID = DataIn.GetUInt();
            m_nVehiclePos = DataIn.GetInt();
            // The scene is read as a ushort, so scene IDs above 65,535 cannot be carried.
            m_nSceneID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncPlayerVehicleState();
        }
    }

    public class GameMsg_S2C_InviteCarpoolVehicleRes : GameMsgBase
    {
        /// <summary>
        /// Left as a raw byte; this class maps it to no error enum.
        /// </summary>
        public byte   m_nErrorType;

        public GameMsg_S2C_InviteCarpoolVehicleRes() : base(GameMsgType.MSG_S2C_InviteCarpoolVehicleRes) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteCarpoolVehicleRes();
        }
    }
}
