/*
 * Defines room messages: server-to-client classes read their fields from a NetReadBuffer in
 * doDecode, and client-to-server classes write theirs into a NetWriteBuffer in doEncode. Each
 * constructor passes a GameMsgType to GameMsgBase, and the server messages also offer a static
 * CreateMsg that returns a new empty instance. The order of reads and writes in each method is the
 * byte layout, so moving one line shifts every later field.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_S2C_UpdateHeartBeatMark : GameMsgBase
    {
        public List<HeartBeatMarkInfo> m_HeartBeatMarkInfo = new List<HeartBeatMarkInfo>();

        public GameMsg_S2C_UpdateHeartBeatMark()
            : base(GameMsgType.MSG_S2C_UpdateSweetValue)
        {

        }
        /// <summary>
        /// Reads a ushort count and then decodes that many HeartBeatMarkInfo records one after
        /// another from the same buffer. A count of 0 leaves the list empty. Records are appended
        /// without clearing, so the list starts empty only on a new instance, such as one from
        /// CreateMsg.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort ListCount = DataIn.GetUShort();
            for (int i = 0; i < ListCount; ++i)
            {
                HeartBeatMarkInfo heartmarkInfo = new HeartBeatMarkInfo();
                heartmarkInfo.doDecode(DataIn);
                m_HeartBeatMarkInfo.Add(heartmarkInfo);
            }
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_UpdateHeartBeatMark(); }

    }
   public class GameMsg_S2C_ChangeRoomColor:GameMsgBase
    {
        public byte mRoomColor;

       public GameMsg_S2C_ChangeRoomColor()
           : base(GameMsgType.MSG_S2C_ChangeRoomColor)
       { 
       
       }
       public override bool doDecode(NetReadBuffer DataIn)
        {
            mRoomColor = DataIn.GetByte(); 
            return true;
       }

       public static GameMsgBase CreateMsg() { return new GameMsg_S2C_ChangeRoomColor(); }
    
    }

    public class GameMsg_C2S_PlayerDownloading : GameMsgBase{
        public byte m_nProgress;

        public GameMsg_C2S_PlayerDownloading()
            : base(GameMsgType.MSG_C2S_PlayerDownloading)
        { }
        /// <summary>
        /// The byte progress is widened and written with PutUInt, so a progress of 50 goes out as
        /// the unsigned int 50.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nProgress);
            return true;
        }
    }

    public class GameMsg_S2C_PlayerDownloading : GameMsgBase{
        public uint m_nRoleID;
        public byte m_nProgress;

        public GameMsg_S2C_PlayerDownloading()
            : base(GameMsgType.MSG_S2C_PlayerDownloading)
        { }
        /// <summary>
        /// Role id comes first and the one-byte progress second; swapping the two reads would
        /// misread both values.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nProgress = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_PlayerDownloading(); }
    }

    public class GameMsg_C2S_SwitchToOtherRoom : GameMsgBase{
        public byte m_nOtherRoomType;

        public GameMsg_C2S_SwitchToOtherRoom()
            : base(GameMsgType.MSG_C2S_SwitchToOtherRoom)
        { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nOtherRoomType);
            return true;
        }
    }

    public class GameMsg_S2C_SwitchToOtherRoomResult : GameMsgBase{
        public uint m_ErrorCode;

        public GameMsg_S2C_SwitchToOtherRoomResult()
            : base(GameMsgType.MSG_S2C_SwitchToOtherRoomResult)
        { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_SwitchToOtherRoomResult(); }
    }

    public class GameMsg_S2C_SwitchToOtherRoomTimeBegin : GameMsgBase{
        public int m_CountDownTime;

        public GameMsg_S2C_SwitchToOtherRoomTimeBegin()
            : base(GameMsgType.MSG_S2C_SwitchToOtherRoomTimeBegin)
        { }
        /// <summary>
        /// The countdown is read as a signed int, so the field can hold a negative value.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CountDownTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_SwitchToOtherRoomTimeBegin(); }
    }
    public class GameMsg_S2C_RoomEventNotice : GameMsgBase {
        public byte m_EventType;
        public uint m_RoleID;
        public int m_Exp;

        public GameMsg_S2C_RoomEventNotice()
            : base(GameMsgType.MSG_S2C_RoomEventNotice)
        { }

        /// <summary>
        /// Reads an event type byte, then the role id as a uint, then the experience as a signed
        /// int.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn) {
            m_EventType = DataIn.GetByte();
            m_RoleID = DataIn.GetUInt();
            m_Exp = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_RoomEventNotice(); }
    }
}
