/*
 * Decodes the heart-beat teams formed once partner choice ends. doDecode reads a ushort count,
 * then each HeartBeatTeamInfo decodes itself in turn from the shared buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The heart-beat teams that the partner choice made.
    /// </summary>
    public class GameMsg_S2C_EndToSelectPartner : GameMsgBase
    {
        public List<HeartBeatTeamInfo> m_HBTeamInfo = new List<HeartBeatTeamInfo>();

        public GameMsg_S2C_EndToSelectPartner()
            : base(GameMsgType.MSG_S2C_EndToSelectPartner)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared before filling, so decoding into a reused instance leaves only this
            // message's teams.
            m_HBTeamInfo.Clear();
            // A count of 0 ends decoding with an empty list.
            ushort HBTeamInfoCount = DataIn.GetUShort();
            for (int i = 0; i < HBTeamInfoCount; i++)
            {
                HeartBeatTeamInfo info = new HeartBeatTeamInfo();
                info.doDecode(DataIn);
                m_HBTeamInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EndToSelectPartner();
        }
    }
}
