/*
 * Reads song stage records from an XQFileStream: CMusicStage reads the song ID, mode and level,
 * then hands the stream on to CMusicEX, which keeps that ID and reads a star byte.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Music
{
    public class CMusicEX
    {
        public ushort m_nMusicID;
        public byte m_nStar;

        /// <summary>
        /// Always returns true, so CMusicStage.Load does too.
        /// </summary>
        public bool Load(ushort musicID, ref XQFileStream file)
        {
            this.m_nMusicID = musicID;
            file.ReadByte(ref m_nStar);

            return true;
        }
    }

    /// <summary>
    /// 歌曲的难度(有1-5种模式, 每种模式有两种难度简单和进阶)
    /// </summary>
    public class CMusicStage
    {
        public ushort m_nMusicID;//歌曲ID
        public byte m_nModeID;
        public byte m_nLevel;//难度0表示简单1表示进阶
        public CMusicEX m_InfoEX = new CMusicEX();

        public bool Load(ref XQFileStream file)
        {
            file.ReadUShort(ref m_nMusicID);
            file.ReadByte(ref m_nModeID);
            file.ReadByte(ref m_nLevel);
            return m_InfoEX.Load(m_nMusicID, ref file);
        }
    }
}
