using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Music;

/// <summary>
/// The songs of the chosen mode and level. Once built, the list clicks the song given (or its first
/// song when that one is not in it) on the window (OnSongClick), as a player's click would.
/// </summary>
public class MusicChooseUI_SongGrid : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid m_Grid;

    [SerializeField]
    private GameObject m_ElemPreb;

    [SerializeField]
    private GameObject m_Window;

    public void ResetSongList(int song, SongMode mode, SongLevel level)
    {
        m_Grid.DestoryItems();
        GameObject chosen = null;
        List<CMusicInfo> songs = CMusicInfoManager.MusicDataMgr.GetMusicList(mode, level);
        for (int i = 0; i < songs.Count; i++)
        {
            GameObject go = Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation) as GameObject;
            MusicChooseUI_SongItem item = go != null ? go.GetComponent<MusicChooseUI_SongItem>() : null;
            if (item == null)
            {
                Destroy(go);
                continue;
            }
            m_Grid.AddItemToGrid(go);
            item.InitSong(songs[i]);
            if (chosen == null || item.ID == song)
            {
                chosen = go;
            }
        }
        if (chosen != null && m_Window != null)
        {
            m_Window.SendMessage("OnSongClick", chosen, SendMessageOptions.DontRequireReceiver);
        }
    }
}
