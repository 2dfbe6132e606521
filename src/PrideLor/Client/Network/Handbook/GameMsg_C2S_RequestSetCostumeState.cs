namespace PrideLor.Client.Network.Handbook
{
    /// <summary>
    /// Sets the player's like, dislike or collect state of a handbook costume.
    /// </summary>
    public class GameMsg_C2S_RequestSetCostumeState : GameMsgBase
    {
        public uint mHandbookId;
        public byte mType;
        public bool mState;

        public GameMsg_C2S_RequestSetCostumeState()
            : base(GameMsgType.MSG_C2S_RequestSetCostumeState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mHandbookId);
            DataOut.PutByte(mType);
            DataOut.PutBool(mState);
            return true;
        }
    }
}
