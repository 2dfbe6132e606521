using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line and LanternLogic,
    /// which reads it: the lantern room's GameMsg_S2C_QuitMany, laid out as that one (the seats many
    /// players of one seat type left, then the new host's seat).
    /// </summary>
    public class GameMsg_S2C_QuitLanternMany : GameMsgBase
    {
        public List<byte> m_lstRoleRoomPos = new List<byte>();
        public byte m_nRoleRoomType;
        public byte m_nHostRoomType;
        public byte m_nHostRoomPos;
        public byte m_nHostRoomState;
        public string m_strRoomPwd = string.Empty;

        public GameMsg_S2C_QuitLanternMany()
            : base(GameMsgType.MSG_S2C_QuitLanternMany)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            int count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_lstRoleRoomPos.Add(DataIn.GetByte());
            }
            m_nRoleRoomType = DataIn.GetByte();
            m_nHostRoomType = DataIn.GetByte();
            m_nHostRoomPos = DataIn.GetByte();
            m_nHostRoomState = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLanternMany();
        }
    }
}
