namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Asks for the fairy land's storage box (answered by GameMsg_S2C_FairyStorageCount).
    /// </summary>
    public class GameMsg_C2S_FairyStorageCount : GameMsgBase
    {
        public GameMsg_C2S_FairyStorageCount()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_STORAGEBOX_INFO)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
