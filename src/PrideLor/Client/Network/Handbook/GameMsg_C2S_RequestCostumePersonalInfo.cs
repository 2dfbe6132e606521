namespace PrideLor.Client.Network.Handbook
{
    /// <summary>
    /// Missing from the first commit and written from HandbookUI_DetailCtrl, which sends it.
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
