/*
 * Builds the client request that invites a list of roles to share a vehicle in a scene. doEncode
 * writes a 16-bit role count, then each role ID in list order, then the scene ID. For roles [7, 9]
 * in scene 3, the values written are 2, 7, 9, 3.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Vehicle
{
    public class GameMsg_C2S_InviteCarpoolVehicle : GameMsgBase
    {
        public List<uint> m_ListRoleID = new List<uint>();
        public ushort m_nSceneID;

        public GameMsg_C2S_InviteCarpoolVehicle()
            : base(GameMsgType.MSG_C2S_InviteCarpoolVehicle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)this.m_ListRoleID.Count);
            for (int i = 0; i < this.m_ListRoleID.Count; i++)
            {
                DataOut.PutUInt(this.m_ListRoleID[i]);
            }
            DataOut.PutUShort(this.m_nSceneID);
            return true;
        }
    }
}
