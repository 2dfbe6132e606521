/*
 * Defines the request for the players in the current lantern room and the reply that carries them.
 * The request has no body. The reply reads a 16-bit count, then decodes that many
 * LanternRoomPlayerInfo records in sequence from the same buffer and appends them to its list.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_C2S_GetLanternRoomPlayerInfo : GameMsgBase
    {
        public GameMsg_C2S_GetLanternRoomPlayerInfo() : base(GameMsgType.MSG_C2S_GetLanternRoomPlayerInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_GetLanternRoomPlayerInfoRes : GameMsgBase
    {
        public List<LanternRoomPlayerInfo> m_ListPlayerInfo = new List<LanternRoomPlayerInfo>();

        public GameMsg_S2C_GetLanternRoomPlayerInfoRes() : base(GameMsgType.MSG_S2C_GetLanternRoomPlayerInfoRes)
        {
        }
       
        public override bool doDecode(NetReadBuffer DataIn)
        {
            LanternRoomPlayerInfo info = null;
            // A count of zero leaves the list empty, and at most 65535 records can follow.
            UInt16 nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                info = new LanternRoomPlayerInfo();
                info.doDecode(DataIn);
                m_ListPlayerInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLanternRoomPlayerInfoRes();
        }
    }
}
