/*
 * Encodes an invitation list as a 2-byte count, one 4-byte ID per invitee, then a trailing type
 * byte.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Invites the listed players into the studio; the type is an InviteeType.
    /// </summary>
    public class GameMsg_C2S_InviteStudioPlayer : GameMsgBase
    {
        public List<uint> mInviteList = new List<uint>();
        public byte mInviteType;

        public GameMsg_C2S_InviteStudioPlayer() : base(GameMsgType.MSG_C2S_InviteStudioPlayer) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The count is cast to a 2-byte unsigned value, so the list must stay under 65536
            // entries for the count to match the IDs that follow. An empty list writes a count of
            // 0 and then just the type byte.
            DataOut.PutUShort((ushort)mInviteList.Count);
            for (int i = 0; i < mInviteList.Count; i++)
            {
                DataOut.PutUInt(mInviteList[i]);
            }
            DataOut.PutByte(mInviteType);
            return true;
        }
    }
}
