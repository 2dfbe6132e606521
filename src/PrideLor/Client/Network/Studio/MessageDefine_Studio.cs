/*
 * Studio messages exchanged with the server: replies about the player's own studio, a closing
 * notice, renewal replies, and two outgoing requests with no fields of their own. Incoming classes
 * fill public fields in doDecode by reading the buffer in wire order and return true without
 * checking the values. Each has a static CreateMsg that returns a new empty instance, which
 * decoding then fills. Outgoing classes only override doEncode. Error and close-type fields stay
 * raw bytes and are not converted to any enum here.
 */
namespace PrideLor.Client.Network.Studio
{
    // S->C 我的摄影棚请求成功
    public class GameMsg_S2C_GetMyStudioInfoSuc : GameMsgBase
    {
        public uint m_StudioID;
        public int m_StudioRemainTime;
        public byte m_StudioThemeID;

        public GameMsg_S2C_GetMyStudioInfoSuc() : base(GameMsgType.MSG_S2C_GetMyStudioInfoSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Wire order is ID, then the theme byte, then the remaining time, unlike the field
            // order above; reading them in another order would misread every later value.
            m_StudioID = DataIn.GetUInt();
            m_StudioThemeID = DataIn.GetByte();
            m_StudioRemainTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMyStudioInfoSuc();
        }
    }

    // S->C 我的摄影棚请求失败
    public class GameMsg_S2C_GetMyStudioInfoFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_GetMyStudioInfoFail() : base(GameMsgType.MSG_S2C_GetMyStudioInfoFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMyStudioInfoFail();
        }
    }

    // S->C 拍照棚已关闭通知
    public class GameMsg_S2C_StudioClosedNotification : GameMsgBase
    {
        public byte m_CloseType;

        public GameMsg_S2C_StudioClosedNotification() : base(GameMsgType.MSG_S2C_StudioClosedNotification) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CloseType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioClosedNotification();
        }
    }
    // C->S 拍照棚续租
    public class GameMsg_C2S_StudioRenew : GameMsgBase
    {
        public GameMsg_C2S_StudioRenew() : base(GameMsgType.MSG_C2S_StudioRenew) { }

        /// <summary>
        /// Writes nothing, so the request body is empty and only the type passed to the base
        /// constructor identifies it.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    // S->C 续租成功
    public class GameMsg_S2C_StudioRenewSuc : GameMsgBase
    {
        public int m_Time;

        public GameMsg_S2C_StudioRenewSuc() : base(GameMsgType.MSG_S2C_StudioRenewSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Time = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioRenewSuc();
        }
    }
    // S->C 续租失败
    public class GameMsg_S2C_StudioRenewFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_StudioRenewFail() : base(GameMsgType.MSG_S2C_StudioRenewFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioRenewFail();
        }
    }

    // C->S 拍照按键动作
    public class GameMsg_C2S_PressPhotoButtonAction : GameMsgBase
    {
        public GameMsg_C2S_PressPhotoButtonAction() : base(GameMsgType.MSG_C2S_PressPhotoButtonAction) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Defers to the base encoder instead of returning true directly, so whatever the base
            // writes for an empty message applies here.
            return base.doEncode(DataOut);
        }
    }
}
