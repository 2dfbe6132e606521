namespace PrideLor.Client.Network
{
    /// <summary>
    /// The type id of the item taken off the wish list.
    /// </summary>
    public class GameMsg_S2C_RemoveDesireSuc : GameMsgBase
    {
        public uint m_nTypeID;

        public GameMsg_S2C_RemoveDesireSuc()
            : base(GameMsgType.MSG_S2C_RemoveDesireSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTypeID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveDesireSuc();
        }
    }
}
