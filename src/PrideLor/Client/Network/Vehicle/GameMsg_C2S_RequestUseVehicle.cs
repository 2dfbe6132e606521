namespace PrideLor.Client.Network.Vehicle
{
    public class GameMsg_C2S_RequestUseVehicle : GameMsgBase
    {
        public uint m_nVehicleID;
        public ushort m_nSceneID;

        /// <summary>
        /// Asks to ride the player's own vehicle, by its item type, in the scene the player is in;
        /// the server answers with MSG_S2C_RequestUseVehicleRes.
        /// </summary>
        public GameMsg_C2S_RequestUseVehicle()
            : base(GameMsgType.MSG_C2S_RequestUseVehicle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nVehicleID);
            DataOut.PutUShort(m_nSceneID);
            return true;
        }
    }
}
