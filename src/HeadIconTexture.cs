/*
 * Shows a player's head photo, with a border that marks whether the role is the main player.
 * InitHeadIcon first releases any earlier photo and stops its load. It then sets the borders and
 * starts a coroutine that advances the photo loader's enumerator one step per frame.
 * ReleaseHeadIcon also runs on disable; it restores the other-player border and clears the role
 * ID.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;

public class HeadIconTexture : MonoBehaviour
{
	[SerializeField]
	UISprite m_picBorderSelf;
	[SerializeField]
	UISprite m_picBorderOther;
	[SerializeField]
	Glob_UIPhoto m_Photo;
	public uint m_nRoleID;

    Coroutine mLoadPhoto;

	public void InitHeadIcon(uint roleID, bool isBoy)
	{
        InitHeadIcon(roleID, isBoy, false, null);
	}
    
	public void InitHeadIcon(uint roleID, bool isBoy, bool isNpc, string npcPhotoName)
	{
		ReleaseHeadIcon ();
		
		m_nRoleID = roleID;
		
		bool isMe = CommonLogicData.IsMainPlayer(roleID);
		m_picBorderSelf.gameObject.SetActive(isMe);
		m_picBorderOther.gameObject.SetActive(!isMe);
		
		mLoadPhoto = StartCoroutine(SetPhoto(roleID, isBoy, isNpc, npcPhotoName));
	}

    IEnumerator SetPhoto(uint roleId, bool isBoy, bool isNpc, string npcPhotoName)
    {
        if (m_Photo != null)
        {
            var itor = m_Photo.LoadPhoto(roleId, isBoy ? Sex_Type.Male : Sex_Type.Female, PhotoType.Small, isNpc, npcPhotoName);
            // Stepping the loader here keeps the coroutine owned by this component, so
            // ReleaseHeadIcon can stop it.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }
	
	public void ReleaseHeadIcon()
	{
        if (mLoadPhoto != null)
        {
            StopCoroutine(mLoadPhoto);
        }

        if (m_Photo != null)
        {
            m_Photo.ReleasePhoto();
        }

        // Reset state is the other-player border, matching a cleared role ID of 0.
        m_picBorderSelf.gameObject.SetActive(false);
        m_picBorderOther.gameObject.SetActive(true);
			
		m_nRoleID = 0;
	}

    void OnDisable()
    {
        ReleaseHeadIcon();
    }
}
