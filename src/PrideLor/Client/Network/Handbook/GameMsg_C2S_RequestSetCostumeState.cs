namespace PrideLor.Client.Network.Handbook
{
    /// <summary>
    /// Missing from the first commit and written from HandbookUI_DetailCtrl, which sends it.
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
