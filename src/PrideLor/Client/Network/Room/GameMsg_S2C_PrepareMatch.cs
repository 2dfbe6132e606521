using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The match found the player a room, and the dance to prepare in it.
    /// </summary>
    public class GameMsg_S2C_PrepareMatch : GameMsgBase
    {
        public CreateRoomType m_RoomType;
        public RoomWholeInfo m_RoomInfo;
        public byte m_nPlayScene;
        public Int16 m_nPlayMusic;
        public byte m_nPlayMode;
        public byte m_nPlayLevel;
        public string m_strCheckKey = string.Empty;
        public byte[] m_szStage;

        public GameMsg_S2C_PrepareMatch()
            : base(GameMsgType.MSG_S2C_PrepareMatch)
        {
        }

        /// <summary>
        /// The room type byte and the whole room the match put the player in, then what is played
        /// as GameMsg_S2C_PrepareRoom sends it: scene, music, mode, level, check key, stage.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomType = (CreateRoomType)DataIn.GetByte();
            m_RoomInfo = new RoomWholeInfo();
            m_RoomInfo.doDecode(DataIn);
            m_nPlayScene = DataIn.GetByte();
            m_nPlayMusic = DataIn.GetShort();
            m_nPlayMode = DataIn.GetByte();
            m_nPlayLevel = DataIn.GetByte();
            m_strCheckKey = DataIn.GetPerfixString();
            m_szStage = DataIn.GetFixLenBytes();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PrepareMatch();
        }
    }
}
