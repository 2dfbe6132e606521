using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Music
{
    /// <summary>
    /// The songs by ID, and the recommended boards the server sends with the role (a count, then
    /// each CMusicBoard), kept until the connection is dropped. Each song's stages (CMusicStage)
    /// say in which modes and levels it can be danced.
    /// </summary>
    public class CMusicInfoManager
    {
        private static CMusicInfoManager s_MusicDataMgr = new CMusicInfoManager();

        private Dictionary<ushort, CMusicInfo> m_MusicInfoDic = new Dictionary<ushort, CMusicInfo>();
        private Dictionary<ushort, CMusicBoard> m_MusicBoardDic = new Dictionary<ushort, CMusicBoard>();
        private List<CMusicStage> m_MusicStageList = new List<CMusicStage>();

        public static CMusicInfoManager MusicDataMgr
        {
            get { return s_MusicDataMgr; }
        }

        /// <summary>
        /// Null for an ID not in the table.
        /// </summary>
        public CMusicInfo GetMusicByID(ushort musicID)
        {
            CMusicInfo info = null;
            m_MusicInfoDic.TryGetValue(musicID, out info);
            return info;
        }

        /// <summary>
        /// A song of the music table, as its loader reads it.
        /// </summary>
        public void AddMusicInfo(CMusicInfo info)
        {
            m_MusicInfoDic[info.m_nMusicID] = info;
        }

        /// <summary>
        /// A mode and level the song can be danced in, as the music table's loader reads it.
        /// </summary>
        public void AddMusicStage(CMusicStage stage)
        {
            m_MusicStageList.Add(stage);
        }

        /// <summary>
        /// The songs with a stage of that mode and level, in table order.
        /// </summary>
        public List<CMusicInfo> GetMusicList(SongMode mode, SongLevel level)
        {
            List<CMusicInfo> list = new List<CMusicInfo>();
            foreach (CMusicStage stage in m_MusicStageList)
            {
                CMusicInfo info = GetMusicByID(stage.m_nMusicID);
                if (info != null && stage.m_nModeID == (byte)mode && stage.m_nLevel == (byte)level && !list.Contains(info))
                {
                    list.Add(info);
                }
            }
            return list;
        }

        public void LoadBoard(NetReadBuffer dataIn)
        {
            m_MusicBoardDic.Clear();
            if (dataIn == null)
            {
                return;
            }
            ushort count = dataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                CMusicBoard board = new CMusicBoard();
                board.Load(dataIn);
                m_MusicBoardDic[board.m_nMusicID] = board;
            }
        }

        public void DestoryBoard()
        {
            m_MusicBoardDic.Clear();
        }
    }
}
