/*
 * Decodes the server's pre-game room setup: scene, music, mode, level, a check key, stage bytes
 * and a countdown, read in exactly that wire order. CreateMsg returns an empty instance for
 * decoding.
 */
using System;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_S2C_PrepareRoom : GameMsgBase
    {
        public GameMsg_S2C_PrepareRoom()
            : base(GameMsgType.MSG_S2C_PrepareRoom)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nScene = DataIn.GetByte();
            // Music is the only signed 16-bit read, and it sits between the scene byte and the
            // mode byte.
            m_nMusic = DataIn.GetShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_strCheckKey = DataIn.GetPerfixString();
            // The stage bytes are read after the check key and before the countdown; changing the
            // order of any read misaligns every read after it.
            m_szStage = DataIn.GetFixLenBytes();
            m_CountDownTime = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PrepareRoom();
        }

        public byte m_nScene;
        public Int16 m_nMusic;
        public byte m_nMode;
        public byte m_nLevel;
        public byte[] m_szStage;
        public UInt16 m_CountDownTime;
        /// <summary>
        /// The field starts as an empty string rather than null, and decoding replaces it.
        /// </summary>
        public string m_strCheckKey = string.Empty;
    }
}
