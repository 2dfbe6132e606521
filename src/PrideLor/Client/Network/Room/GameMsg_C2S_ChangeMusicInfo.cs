/*
 * Builds the request to change the room's music. doEncode writes scene, music, mode, level and
 * room type in that order, with music as a short and every other field as a single byte.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The scene, song, mode and level chosen for the room's dance.
    /// </summary>
    public class GameMsg_C2S_ChangeMusicInfo : GameMsgBase
    {
        public byte m_nScene;
        public short m_nMusic;
        public byte m_nMode;
        public byte m_nLevel;
        /// <summary>
        /// Written last. GameMsg_S2C_ChangeMusicInfoSuc reads back only the first four fields, with
        /// no room type.
        /// </summary>
        public byte m_nRoomType;

        public GameMsg_C2S_ChangeMusicInfo()
            : base(GameMsgType.MSG_C2S_ChangeMusicInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nScene);
            DataOut.PutShort(m_nMusic);
            DataOut.PutByte(m_nMode);
            DataOut.PutByte(m_nLevel);
            DataOut.PutByte(m_nRoomType);
            return true;
        }
    }
}
