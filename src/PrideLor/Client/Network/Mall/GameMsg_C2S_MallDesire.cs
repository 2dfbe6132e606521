namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Carries its message type and the item type wished for.
    /// </summary>
    public class GameMsg_C2S_MallDesire : GameMsgBase
    {
        public uint nTypeID;

        public GameMsg_C2S_MallDesire()
            : base(GameMsgType.MSG_C2S_MALL_DESIRE)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(nTypeID);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallDesire();
        }
    }
}
