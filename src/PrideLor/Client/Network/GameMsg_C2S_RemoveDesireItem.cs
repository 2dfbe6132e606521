namespace PrideLor.Client.Network
{
    /// <summary>
    /// Takes the item of this type id off the wish list.
    /// </summary>
    public class GameMsg_C2S_RemoveDesireItem : GameMsgBase
    {
        public uint m_nTypeID;

        public GameMsg_C2S_RemoveDesireItem()
            : base(GameMsgType.MSG_C2S_RemoveDesireItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTypeID);
            return true;
        }
    }
}
