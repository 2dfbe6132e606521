/*
 * Shows one friend slot on the announcement detail page. It switches between the empty and friend
 * views and loads the friend's small photo in a coroutine. The guide NPC uses a serialized texture
 * instead of a load.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.Friend;

public class StarShowAnnounceDetailItem : MonoBehaviour
{
	[SerializeField] private GameObject m_GoEmpty = null;
	[SerializeField] private GameObject m_GoFriend = null;
	[SerializeField] private Glob_UIPhoto m_Photo = null;
	[SerializeField] private Texture2D m_TexGuideNPC = null;

	public void ShowEmpty()
	{
		if (m_GoEmpty != null)
		{
			m_GoEmpty.SetActive(true);
		}

		if (m_GoFriend)
		{
			m_GoFriend.SetActive(false);
		}
	}

	public void ShowFriend(FriendInfo info)
	{
		if (m_GoEmpty != null)
		{
			m_GoEmpty.SetActive(false);
		}

		if (m_GoFriend)
		{
			m_GoFriend.SetActive(true);
		}

		// The coroutine is started by name so that StopCoroutine("LoatPhoto") in OnHide can stop
		// it before the photo is released.
		StartCoroutine("LoatPhoto", info);
	}

	public void OnHide()
	{
		StopCoroutine("LoatPhoto");
		if (m_Photo != null)
		{
			m_Photo.ReleasePhoto();
		}
	}

	IEnumerator LoatPhoto(object obj)
	{
		FriendInfo info = obj as FriendInfo;

		if (m_Photo != null && info != null)
		{
			// This is a reference comparison with StarShowData.GuideNPC.
			if(info == StarShowData.GuideNPC)
			{
				m_Photo.SetTex(m_TexGuideNPC);
				m_Photo.SetLoading(false);
			}
			else
			{
				uint id = info.m_nRoleID;
				IEnumerator itor = m_Photo.LoadPhoto(id, FriendData.GetFrindSexType(id), PhotoType.Small);
				// The photo loader is stepped by hand, one frame per step, inside this coroutine.
				// Stopping LoatPhoto therefore also stops the load.
				while (itor.MoveNext())
				{
					yield return null;
				}
            }
		}
	}
}
