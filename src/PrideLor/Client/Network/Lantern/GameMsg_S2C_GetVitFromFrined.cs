using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The answer to taking vitality from friends: the friends whose gift could not be taken, each
    /// with its fail code, behind a ushort count.
    /// </summary>
    public class GameMsg_S2C_GetVitFromFrined : GameMsgBase
    {
        public Dictionary<uint,ushort> m_AcceptFailIdDic = new Dictionary<uint,ushort>();

        public GameMsg_S2C_GetVitFromFrined()
            : base(GameMsgType.MSG_S2C_GetVitFromFrinedResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort m_AcceptFailIdDicCount = DataIn.GetUShort();
            for (int i = 0; i < m_AcceptFailIdDicCount; i++)
            {
                m_AcceptFailIdDic[DataIn.GetUInt()] = DataIn.GetUShort();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetVitFromFrined();
        }
    }
}
