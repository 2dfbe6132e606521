/*
 * Holds the photo wall window's close callback and its loading overlay: ShowLoadingIcon shows or
 * hides the spinner and the blocking sprite together, and RefreshUI_init hides both.
 */
using System;
using PrideLor.Client.Common;
using UnityEngine;

// wall ui界面
public class PhotoWallUI_wall : MonoBehaviour 
{
	public Action del_closeWnd { get; set; }
	public EPhotoWallMode Mode { get; set; }

	void Start()
	{

	}

	void OnUIMsg_clickCloseBtn()
	{
		if (null != del_closeWnd)
		{
			del_closeWnd();
		}
	}

    [SerializeField]
    private UISprite m_spLoadingIcon;
    [SerializeField]
    private UISprite m_spBlocking;

    public void ShowLoadingIcon(bool b)
    {
        m_spLoadingIcon.gameObject.SetActive(b);
        m_spBlocking.gameObject.SetActive(b);
    }

    public void RefreshUI()
    {
    
    }

    public void RefreshUI_init()
    {
        ShowLoadingIcon(false);
    }
}
