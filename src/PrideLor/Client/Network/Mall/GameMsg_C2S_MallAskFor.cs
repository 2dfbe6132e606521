namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Asks another role for a good: the role asked, the goods id and its selected index, then the
    /// asker's message.
    /// </summary>
    public class GameMsg_C2S_MallAskFor : GameMsgBase
    {
        public uint nDestRoleID;
        public uint nSelGoodType;
        public uint nSelIndex;
        public string strInfo = string.Empty;

        public GameMsg_C2S_MallAskFor()
            : base(GameMsgType.MSG_C2S_MALL_ASKFOR)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(nDestRoleID);
            DataOut.PutUInt(nSelGoodType);
            DataOut.PutUInt(nSelIndex);
            DataOut.PutString(strInfo);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallAskFor();
        }
    }
}
