using UnityEngine;
using PrideLor.Client.Network.Music;

/// <summary>
/// One song of the song choice grid; the window reads the clicked song's ID and name.
/// </summary>
public class MusicChooseUI_SongItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_SongName;

    private int mID;
    private string mSong = string.Empty;

    public int ID
    {
        get { return mID; }
    }

    public string Song
    {
        get { return mSong; }
    }

    public void InitSong(CMusicInfo musicInfo)
    {
        mID = musicInfo.m_nMusicID;
        mSong = musicInfo.m_strMusicName;
        if (m_SongName != null)
        {
            m_SongName.text = mSong;
        }
    }
}
