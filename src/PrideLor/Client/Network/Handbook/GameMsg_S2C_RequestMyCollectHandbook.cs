using System.Collections.Generic;

namespace PrideLor.Client.Network.Handbook
{
    /// <summary>
    /// The clothes the player collected in the handbook: a ushort count, then each item type.
    /// </summary>
    public class GameMsg_S2C_RequestMyCollectHandbook : GameMsgBase
    {
        public List<uint> mListCollectHandbook = new List<uint>();

        public GameMsg_S2C_RequestMyCollectHandbook()
            : base(GameMsgType.MSG_S2C_RequestMyCollectHandbook)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                mListCollectHandbook.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestMyCollectHandbook();
        }
    }
}
