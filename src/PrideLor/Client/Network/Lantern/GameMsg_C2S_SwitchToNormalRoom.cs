/*
 * Holds the messages for moving from the lantern mode to a normal room. There is one client
 * request carrying a phone OS byte, and two server replies: a result code and a countdown start.
 * The request writes its single byte in doEncode. Each reply reads one integer in doDecode and
 * offers a static CreateMsg that builds an empty instance.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_C2S_SwitchToNormalRoom : GameMsgBase
    {
        public byte m_PhoneOS;        //0 : android  1 : other

        public GameMsg_C2S_SwitchToNormalRoom() : base(GameMsgType.MSG_C2S_SwitchToNormalRoom)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // This one byte is the whole payload of the request.
            DataOut.PutByte(m_PhoneOS);
            return true;
        }
    }

    public class GameMsg_S2C_SwitchToNormalRoomResult : GameMsgBase
    {
        public uint m_nErrorCode;
        public GameMsg_S2C_SwitchToNormalRoomResult() : base(GameMsgType.MSG_S2C_SwitchToNormalRoomResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUInt();
            return true;
        }
        /// <summary>
        /// Each call returns a new, undecoded instance, so decoded state is not shared between
        /// received messages.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchToNormalRoomResult();
        }
    }

    public class GameMsg_S2C_SwitchToNormalRoomTimeBegin : GameMsgBase
    {
        public int m_nCountDownTime;
        public GameMsg_S2C_SwitchToNormalRoomTimeBegin() : base(GameMsgType.MSG_S2C_SwitchToNormalRoomTimeBegin)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The countdown is read as a signed integer, unlike the unsigned error code in the
            // result reply.
            m_nCountDownTime = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchToNormalRoomTimeBegin();
        }
    }

}
