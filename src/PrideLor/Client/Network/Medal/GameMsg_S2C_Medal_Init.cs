using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The player's medals: a ushort count of the medal kinds the player has, each a byte kind and
    /// the int id of the medal worn in its slot (0 for none), then a ushort count of the ids of the
    /// medals shown on the player.
    /// </summary>
    public class GameMsg_S2C_Medal_Init : GameMsgBase
    {
        public List<byte> m_listKinds = new List<byte>();
        public List<int> m_listUsingIDs = new List<int>();
        public List<int> m_listShowIDs = new List<int>();

        public GameMsg_S2C_Medal_Init()
            : base(GameMsgType.MSG_S2C_MEDAL_INIT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_listKinds.Add(DataIn.GetByte());
                m_listUsingIDs.Add(DataIn.GetInt());
            }
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_listShowIDs.Add(DataIn.GetInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_Init();
        }
    }
}
