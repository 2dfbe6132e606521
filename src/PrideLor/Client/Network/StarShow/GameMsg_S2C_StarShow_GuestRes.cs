/*
 * Decodes the reply to a single visit: a result byte cast to StarShowGuestRes, followed by the
 * unsigned id of the friend concerned.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 探班返回 MSG_S2C_StarShow_GuestRes
    /// </summary>
    public class GameMsg_S2C_StarShow_GuestRes : GameMsgBase
    {
        public StarShowGuestRes m_nGuestRes;
        public uint m_FriendId;

        public GameMsg_S2C_StarShow_GuestRes()
            : base(GameMsgType.MSG_S2C_StarShow_GuestRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The cast does not validate, so an unlisted byte value is kept as a bare enum number.
            m_nGuestRes = (StarShowGuestRes)DataIn.GetByte();
            m_FriendId = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GuestRes();
        }
    }
}
