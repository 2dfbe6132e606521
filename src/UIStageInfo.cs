/*
 * Serializable group of widgets that shows a stage's song name, icon, mode and difficulty. Each
 * setter turns its id or enum into display text through data lookups or tip keys and writes it
 * with UIUtils.LabelShow. SetMusicInfo pairs the name label with the icon load, and Release frees
 * the icon.
 */
using System;
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Data.Model;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

[Serializable]
public class UIStageInfo
{
	[SerializeField]
	private UILabel m_LblName;

	[SerializeField]
	private UILabel m_LblMode;

	[SerializeField]
	private UILabel m_LblDiff;

    [SerializeField]
	private UIIcon m_Icon;

	public void SetMusicId(ushort musicId)
	{
	    // Music id 0 shows the random-song tip with an empty icon name.
	    if (musicId == 0)
		{
		    SetMusicInfo(SystemTips.GetTipsContent("Room_Random"), string.Empty);
		}
		else
		{
			CMusicInfo info = CMusicInfoManager.MusicDataMgr.GetMusicByID(musicId);
			// An unknown id leaves the previous name and icon unchanged.
			if (info != null)
			{
				SetMusicInfo(info.m_strMusicName, info.m_strIcon);
			}
		}
	}

	public void SetSongMode(SongMode mode)
	{
		string modeName = null;
		if (mode == SongMode.None)
		{
		    modeName = SystemTips.GetTipsContent("Room_ModeRandom");
		}
		else
		{
			// An unknown mode leaves modeName null, and that null is what gets passed to
			// LabelShow.
			CModelInfo info = ModelDataMgr.GetModelByID((byte)mode);
			if (info != null)
			{
				modeName = info.m_strModelName;
			}
		}
		UIUtils.LabelShow(m_LblMode, modeName);
	}

	public void SetSongLevel(SongLevel songLevel)
	{
		// The tip key is "Room_Level" followed by the enum's name, because string concatenation
		// uses the enum's ToString.
		UIUtils.LabelShow(m_LblDiff, SystemTips.GetTipsContent("Room_Level"+songLevel));
	}

	public void Release()
	{
		if (m_Icon != null)
			m_Icon.RelaseIcon();
	}

	private void SetMusicInfo(string name, string icon)
	{
		UIUtils.LabelShow(m_LblName, name);

		if (m_Icon != null)
			m_Icon.LoadIcon(icon);
	}
}
