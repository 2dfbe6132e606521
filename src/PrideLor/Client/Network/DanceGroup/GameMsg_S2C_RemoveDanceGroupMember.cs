using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The members who left: a ushort count, then their role ids (the layout of the kick request).
    /// </summary>
    public class GameMsg_S2C_RemoveDanceGroupMember : GameMsgBase
    {
        public List<uint> m_nListRoleIDs = new List<uint>();

        public GameMsg_S2C_RemoveDanceGroupMember()
            : base(GameMsgType.MSG_S2C_RemoveDanceGroupMember)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nListRoleIDs = DataIn.GetList<uint>(NetReadBuffer.GetUInt);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveDanceGroupMember();
        }
    }
}
