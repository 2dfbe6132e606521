/*
 * Decodes the reply to ending a relationship: a result byte cast to StarShowTerminateRes, followed
 * by the unsigned id of the friend involved.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 解除关系回复 MSG_S2C_StarShow_TerminateRes
    /// </summary>
    public class GameMsg_S2C_StarShow_TerminateRes : GameMsgBase
    {
        public StarShowTerminateRes m_TerminateRes;
        public uint m_nFriendID;

        public GameMsg_S2C_StarShow_TerminateRes()
            : base(GameMsgType.MSG_S2C_StarShow_TerminateRes)

        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The cast performs no range check on the byte, and the id must be read after it.
            m_TerminateRes = (StarShowTerminateRes)DataIn.GetByte();
            m_nFriendID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_TerminateRes();
        }
    }
}
