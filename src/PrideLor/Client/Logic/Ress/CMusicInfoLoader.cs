using System.IO;
using System.Text;
using PrideLor.Client.Data;
using PrideLor.Client.Network.Music;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the music table into CMusicInfoManager.MusicDataMgr: one tab-separated row a line,
    /// "music" rows (id, name, the song's audio source, icon, 1 for a song in the New package) and
    /// "stage" rows (song id, SongMode value, SongLevel value) for each mode and level a song can be
    /// danced in; other lines are skipped.
    /// </summary>
    public class CMusicInfoLoader : TxtDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                Debug.LogError("CMusicInfoLoader, Load txt Error");
                return;
            }
            CMusicInfoManager mgr = CMusicInfoManager.MusicDataMgr;
            using (StreamReader sr = new StreamReader(new MemoryStream(bytes), Encoding.UTF8))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    string[] cols = line.TrimEnd('\r').Split('\t');
                    if (cols[0] == "music" && cols.Length >= 6)
                    {
                        CMusicInfo info = new CMusicInfo();
                        info.m_nMusicID = ushort.Parse(cols[1]);
                        info.m_strMusicName = cols[2];
                        info.m_strMusicSource = cols[3];
                        info.m_strIcon = cols[4];
                        info.m_bIsNew = cols[5] == "1";
                        mgr.AddMusicInfo(info);
                    }
                    else if (cols[0] == "stage" && cols.Length >= 4)
                    {
                        CMusicStage stage = new CMusicStage();
                        stage.m_nMusicID = ushort.Parse(cols[1]);
                        stage.m_nModeID = byte.Parse(cols[2]);
                        stage.m_nLevel = byte.Parse(cols[3]);
                        mgr.AddMusicStage(stage);
                    }
                }
            }
        }
    }
}
