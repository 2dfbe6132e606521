using System;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern room the match put the player in, then what is played, laid out as
    /// GameMsg_S2C_PrepareMatch: scene, music, mode, level, check key, stage.
    /// </summary>
    public class GameMsg_S2C_PrepareLanternMatch : GameMsgBase
    {
        public LanternRoomCompleteInfo m_RoomInfo;
        public byte m_nPlayScene;
        public Int16 m_nPlayMusic;
        public byte m_nPlayMode;
        public byte m_nPlayLevel;
        public string m_strCheckKey = string.Empty;
        public byte[] m_szStage;

        public GameMsg_S2C_PrepareLanternMatch()
            : base(GameMsgType.MSG_S2C_PrepareLanternMatch)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo = new LanternRoomCompleteInfo();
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
            return new GameMsg_S2C_PrepareLanternMatch();
        }
    }
}
