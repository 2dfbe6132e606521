/*
 * Decodes per-song records from a NetReadBuffer: CMusicBoard reads a song ID and new/hot flags,
 * and GuideMusicInfo reads a mode byte followed by a ushort-counted list of song IDs.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Music
{
    public class CMusicBoard
    {
        public ushort m_nMusicID;
        private bool m_bNew;
        private bool m_bHot;

        public SongBoard Board
        {
            // New takes priority, so a song flagged both new and hot reports SongBoard.New;
            // neither flag gives None.
            get
            {
                if (m_bNew == true)
                {
                    return SongBoard.New;
                }

                if (m_bHot == true)
                {
                    return SongBoard.Hot;
                }

                return SongBoard.None;
            }
        }

        public void Load(NetReadBuffer DataIn)
        {
            m_nMusicID = DataIn.GetUShort();
            m_bNew = DataIn.GetBool();
            m_bHot = DataIn.GetBool();
        }
    }

    public class GuideMusicInfo
    {
        public byte m_Mode;
        public List<UInt16> m_ListSongID = new List<ushort>();

        /// <summary>
        /// IDs are appended, so loading twice into one instance keeps the earlier IDs too.
        /// </summary>
        public void Load(NetReadBuffer DataIn)
        {
            m_Mode = DataIn.GetByte();
            UInt16 nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                UInt16 nMusicID = DataIn.GetUShort();
                m_ListSongID.Add(nMusicID);
            }
        }
    }
}
