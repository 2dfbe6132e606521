/*
 * Decodes the server's confirmation of a music change. doDecode reads scene, music, mode and level
 * in order, with music as a short and the rest as bytes; unlike the request, no room type follows.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The room's new scene, song, mode and level, laid out as in RoomWholeInfo.
    /// </summary>
    public class GameMsg_S2C_ChangeMusicInfoSuc : GameMsgBase
    {
        public byte m_nScene;
        public short m_nMusic;
        public byte m_nMode;
        public byte m_nLevel;

        public GameMsg_S2C_ChangeMusicInfoSuc()
            : base(GameMsgType.MSG_S2C_ChangeMusicInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nScene = DataIn.GetByte();
            // Read as a short, matching the short that GameMsg_C2S_ChangeMusicInfo writes for the
            // song.
            m_nMusic = DataIn.GetShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeMusicInfoSuc();
        }
    }
}
