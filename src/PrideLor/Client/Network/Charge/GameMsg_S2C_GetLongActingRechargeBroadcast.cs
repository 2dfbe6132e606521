/*
 * Decodes a server broadcast that lists users and their reward indices. The payload is a ushort
 * count followed by that many ReChargeUserParam records, each decoded in turn from the same
 * buffer. CreateMsg returns a fresh instance of this message.
 */
namespace PrideLor.Client.Network.Charge
{
    using System.Collections.Generic;

    public class GameMsg_S2C_GetLongActingRechargeBroadcast : GameMsgBase
    {
        public List<ReChargeUserParam> m_ReChargeUsers = new List<ReChargeUserParam>();

        public GameMsg_S2C_GetLongActingRechargeBroadcast() : base(GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLongActingRechargeBroadcast();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            bool flag = false;
            if (DataIn != null)
            {
                // Clearing first means a reused instance holds only the latest broadcast rather
                // than appending to old entries.
                this.m_ReChargeUsers.Clear();
                ushort userCount = DataIn.GetUShort();
                for (int i = 0; i < userCount; i++)
                {
                    ReChargeUserParam item = new ReChargeUserParam();
                    item.doDecode(DataIn);
                    this.m_ReChargeUsers.Add(item);
                }
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }
    }
}
