namespace PrideLor.Client.Network.Handbook
{
    /// <summary>
    /// Asks for the player's own collect, like and dislike state of a handbook costume.
    /// </summary>
    public class GameMsg_C2S_RequestCostumePersonalInfo : GameMsgBase
    {
        public uint mHandbookId;

        public GameMsg_C2S_RequestCostumePersonalInfo()
            : base(GameMsgType.MSG_C2S_RequestCostumePersonalInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mHandbookId);
            return true;
        }
    }
}
