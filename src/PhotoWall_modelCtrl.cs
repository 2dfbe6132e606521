/*
 * Loads the photo wall model for the current style, then gives it the frame list so it can load
 * the photos. Setting a different WallStyle marks the whole wall for reload, and setting
 * UpdateFrame marks one photo for reload. RefreshUI_wallModel then runs a single coroutine that
 * does whichever reload is pending and restarts any load already running. OnLoadFinish creates the
 * loaded asset under this object and ends LoadWall's wait. Frame clicks are passed on only while
 * no load is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Couple;
using UnityEngine;

public class PhotoWall_modelCtrl : MonoBehaviour 
{
	private const string WALLMODEL_PRE = "photowall";

    #region Property Definitions
    public Action<IPhotoFrameInfo, bool> OnClick_frame { get; set; }

    public uint RoleID { get; set; }
    public EPhotoWallMode Mode { get; set; }
    public IPhotoWallStyle WallStyle 
    {
        get { return m_curStyle; }
        set
        {
            // Only an actual change of style triggers a reload, and null on either side always
            // counts as a change. The selected frame and the pending frame are cleared along with
            // it.
            if ( m_curStyle == null || value == null || m_curStyle.ID != value.ID )
            {
                m_curStyle = value;
                SelectFrame = null;
                UpdateFrame = null;
                m_bRefreshWall = true;
            }
        }
    }
    
    public List<IPhotoFrameInfo> Frames { get; set; }
    public IPhotoFrameInfo SelectFrame { get; private set; }
    public IPhotoFrameInfo UpdateFrame
    {
        private get { return m_updateFrame; }
        set
        {
            m_updateFrame = value;
            m_bRefreshFrame = true;
        }
    }
    #endregion

    private PhotoWall_wallModel m_wall = null;
    private IPhotoWallStyle m_curStyle = null;
	private IPhotoFrameInfo m_updateFrame = null;
	/// <summary>
	/// m_styleAsset names the asset the live wall came from, and it is what UnloadWall releases.
	/// m_loadingAsset names the asset currently requested, so callbacks for older requests can be
	/// told apart.
	/// </summary>
	private string m_styleAsset = string.Empty;
	private string m_loadingAsset = string.Empty;

    private bool m_bRefreshWall = false;
	private bool m_bRefreshFrame = false;
	private bool m_bLoadingFlag = false;
	private Coroutine m_coroutine = null;

    public void RefreshUI_wallModel_init()
    {
        m_bRefreshWall = false;
        m_bRefreshFrame = false;
        m_bLoadingFlag = false;
    }

    public void RefreshUI_wallModel_uninit()
    {
        StopAllCoroutines();
        ReleaseWall();

        m_coroutine = null;
        WallStyle = null;
        Frames = null;
    }

	public void RefreshUI_wallModel(Action<bool> callback = null)
	{
		// A running load is stopped before a new one starts, and clearing the flag also ends
		// LoadWall's wait. The pending refresh flags are kept, so the new run redoes the stopped
		// work.
		if(null != m_coroutine)
		{
			StopCoroutine(m_coroutine);
			m_coroutine = null;
			m_bLoadingFlag = false;
		}

		if(m_bRefreshWall)
		{
			ReleaseWall();
		}

		// The wrapper clears m_coroutine before calling the caller's callback, so frame clicks are
		// accepted again as soon as loading ends.
		m_coroutine = StartCoroutine(LoadWall((bool ret)=>{m_coroutine = null; if(null != callback) callback(ret);}));
	}

	public IPhotoFrameInfo GetFrameByID(int ID)
	{
		List<IPhotoFrameInfo> list = Frames; IPhotoFrameInfo frame = null;
		if(null != list)
		{
			for(int i = 0; i < list.Count; ++i)
			{
				if(list[i] != null && list[i].ID == ID)
				{
					frame = list[i];
					break;
				}
			}
		}

		return frame;
	}
	
	private IEnumerator LoadWall(Action<bool> callback)
	{
		if(m_bRefreshWall)
		{
			yield return StartCoroutine(LoadWall());
			yield return StartCoroutine(LoadPhotos());
		}
		else if(m_bRefreshFrame)
		{
			// When the style has not changed, only the frame in UpdateFrame is reloaded, on the
			// existing wall.
			yield return StartCoroutine(m_wall.LoadPhoto(UpdateFrame));
		}

		if(null != callback)
		{
			// Success is reported as whether a wall model exists, whichever path ran.
			callback(null != m_wall);
		}

		m_bRefreshWall = false; m_bRefreshFrame = false;
	}

	private void ReleaseWall()
	{
		UnloadPhotos();
		UnloadWall();
	}

	/// <summary>
	/// Polls once per frame until OnLoadFinish clears the flag, or RefreshUI_wallModel does as it
	/// stops this load, so the loader must call back even if it fails.
	/// </summary>
	private IEnumerator LoadWall()
	{
		m_bLoadingFlag = true;
		m_loadingAsset = GetWallAssetPathName(WallStyle);
		EffectLoader.LoadEffectAsync(m_loadingAsset, OnLoadFinish);
		
		while (m_bLoadingFlag)
		{
			yield return null;
		}
	}
	
	private IEnumerator LoadPhotos()
	{
		if (null != m_wall)
		{
			m_wall.OnClick_item = OnClickFrame;
			m_wall.ListPhotoInfo = Frames;
			m_wall.RoleID = RoleID;
            m_wall.Mode = Mode;
            yield return StartCoroutine(m_wall.LoadPhotos());
		}		
	}
	
	private void UnloadWall()
	{
		if(!string.IsNullOrEmpty(m_styleAsset))
		{
			if (null != m_wall)
			{
				UnityEngine.Object.Destroy(m_wall.gameObject);
				m_wall = null;
			}

			EffectLoader.ReleaseEffect(m_styleAsset, OnLoadFinish);
			m_styleAsset = string.Empty;
		}
	}

	private void UnloadPhotos()
	{
		if (null != m_wall)
		{
			m_wall.UnloadPhotos();
		}
	}

	private void OnLoadFinish(string str)
	{
		// A callback for a load that is no longer wanted, such as one stopped and replaced by a
		// later style, releases that asset instead of showing it.
		if (!m_bLoadingFlag || str != m_loadingAsset)
		{
			if (null != EffectLoader.GetEffectSource(str)) EffectLoader.ReleaseEffect(str, OnLoadFinish);
			return;
		}
		GameObject go = EffectLoader.GetEffectSource(str);
		if (null != go)
		{
			GameObject goInstantiate = UnityEngine.Object.Instantiate(go) as GameObject;
			m_wall = goInstantiate.GetComponent<PhotoWall_wallModel>();
			goInstantiate.transform.parent = this.transform;
			goInstantiate.transform.localPosition = Vector3.zero;
			m_styleAsset = str;
		}
		else
		{
			Debug.LogError("LoadWallModelAsset  cannot find the wall model asset " + str);
		}
		
		// This flag is cleared even when the asset is missing, so LoadWall stops waiting either
		// way.
		m_bLoadingFlag = false;
	}

    string GetWallAssetPathName(IPhotoWallStyle style)
    {
        // A style with ID 3 gives "photowall3".
        return WALLMODEL_PRE + style.ID;
    }

    void OnClickFrame(IPhotoFrameInfo frameInfo, bool loading)
    {
        if (null == m_coroutine)
        {
            SelectFrame = frameInfo;
            if (null != OnClick_frame)
            {
                OnClick_frame(frameInfo, loading);
            }
        }
    }
}
