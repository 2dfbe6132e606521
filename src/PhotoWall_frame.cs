/*
 * Shows one photo-wall frame. LoadPhoto releases the previous material and assets, stops any
 * running load, and starts a coroutine that loads a placeholder texture chosen by frame state and
 * mode. Only when the frame holds a photo does it then download and apply the small photo. Loading
 * stays true from the start until the chain finishes or is stopped. Each coroutine it starts is
 * tracked, so UnloadPhoto and OnDestroy can stop them and release materials and assets. Clicks are
 * passed to OnClickFrame.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Loader;

public class PhotoWall_frame : MonoBehaviour, INeedPhotoLoaderHelp
{
    //照片框的索引
    [SerializeField]
	int m_id;
    public int ID { get { return m_id; } }

    [SerializeField]
    Renderer m_render;
    const string AddTexStr = "photowall_add";
    const string EmptyTexStr = "photowall_empty";
    const string LockTexStr = "photowall_lock";
    string m_assetTexStr;
    string m_assetPhoto;

    public IPhotoFrameInfo FrameInfo { get; set; }
    public uint RoleID { get; set; }
    public Action<PhotoWall_frame> OnClickFrame { get; set; }
    public EPhotoWallMode Mode { get; set; }
    Material m_cachMat;
    Coroutine m_coroutine;
    /// <summary>
    /// Holds the sub-coroutines started by DoLoad. StopMyCoroutine uses this list to stop nested
    /// loads, which would otherwise keep running after the parent coroutine is stopped.
    /// </summary>
    readonly List<Coroutine> m_subCoroutines = new List<Coroutine>();
    public bool Loading { get; private set; }

    void OnDestroy()
    {
        DoUnload();
        StopMyCoroutine();
    }

    public void UnloadPhoto()
    {
        DoUnload();
        StopMyCoroutine();
    }

    /// <summary>
    /// Returns after one frame while the real loading continues in m_coroutine. Callers should
    /// check Loading, not this enumerator, to learn when the photo is ready.
    /// </summary>
    public IEnumerator LoadPhoto()
    {
        DoUnload();
        StopMyCoroutine();


        Loading = true;
        m_coroutine = StartCoroutine(DoLoad());
        yield return null;
    }

    private IEnumerator DoLoad()
    {
        yield return StartSubCoroutine(DoLoadTex());
        yield return StartSubCoroutine(DoLoadPhoto());

        m_coroutine = null;
        m_subCoroutines.Clear();
        Loading = false;
    }

    private Coroutine StartSubCoroutine(IEnumerator routine)
    {
        Coroutine sub = StartCoroutine(routine);
        m_subCoroutines.Add(sub);
        return sub;
    }

    /// <summary>
    /// Set before the placeholder request and cleared by OnLoadTexFinish. DoLoadTex polls it each
    /// frame to wait for the asynchronous callback.
    /// </summary>
    bool m_bWaitCallback;
    IEnumerator DoLoadTex()
    {
        m_bWaitCallback = true;
        if (FrameInfo.State == EPhotoFrameState.eEmpty)
        {
            // An empty frame shows the add texture only in eSelf mode and the empty texture
            // otherwise. Frames in any state other than empty or locked also start with the empty
            // texture.
            LoadTex(Mode == EPhotoWallMode.eSelf ? AddTexStr : EmptyTexStr);
        }
        else if (FrameInfo.State == EPhotoFrameState.eLock)
        {
            LoadTex(LockTexStr);
        }
        else
        {
            LoadTex(EmptyTexStr);
        }

        while (m_bWaitCallback)
        {
            yield return false;
        }
    }

    IEnumerator DoLoadPhoto()
    {
        if (FrameInfo.State != EPhotoFrameState.eHasPhoto)
        {
            yield break;
        }

        EPhotoWallError error = EPhotoWallError.eNone;
        // The lambda captures error so it can be checked after the download sub-coroutine ends.
        // Any result other than eSuccess skips the photo, including eNone if the callback never
        // runs.
        var itor = PhotoWallUI_loaderhelp.DownLoadPhoto(this, RoleID, FrameInfo.ID, PhotoType.Small,
            err => error = err);
        yield return StartSubCoroutine(itor);

        if (error != EPhotoWallError.eSuccess)
        {
            yield break;
        }

        m_assetPhoto = PhotoWallUI_loaderhelp.GetPhotoName(this, RoleID, FrameInfo.ID, PhotoType.Small);
        itor = PhotoWallUI_loaderhelp.LoadPhotoLocal(this, m_assetPhoto, photoInfo =>  {
            if (photoInfo != null)
            {
                // The placeholder material and texture are released only when a photo arrives, so
                // the placeholder stays visible if the local load fails.
                DoUnloadMat();
                DoUnloadTex();
                OnLoadPhotoFinish(photoInfo);
            }
        });
        yield return StartSubCoroutine(itor);
    }

    void LoadTex(string tex)
    {
        m_assetTexStr = tex;
        ExtraLoader.LoadExtraTextureAsync(tex, OnLoadTexFinish);
    }

    void OnLoadTexFinish(string texName)
    {
        if (!string.IsNullOrEmpty(texName))
        {
            m_cachMat = new Material(Shader.Find("Unlit/Transparent Colored"));
            m_cachMat.mainTexture = ExtraLoader.GetExtraTexture(texName);
            m_render.material = m_cachMat;
        }
        m_bWaitCallback = false;
    }

    void OnLoadPhotoFinish(PhotoInfo photoInfo)
    {
        if (photoInfo != null)
        {
            m_cachMat = new Material(Shader.Find("Unlit/Transparent Colored"));
            m_cachMat.mainTexture = photoInfo.m_Texture;
            m_render.material = m_cachMat;
        }
    }

    void DoUnload()
    {
        DoUnloadMat();
        DoUnloadTex();
        DoUnloadPhoto();
    }

    void DoUnloadMat()
    {
        if (m_cachMat != null)
        {
            Destroy(m_cachMat);
            m_cachMat = null;
        }
    }

    void DoUnloadTex()
    {
        if (!string.IsNullOrEmpty(m_assetTexStr))
        {
            ExtraLoader.ReleaseExtraTexture(m_assetTexStr, OnLoadTexFinish);
            m_assetTexStr = string.Empty;
        }
    }

    void DoUnloadPhoto()
    {
        if (!string.IsNullOrEmpty(m_assetPhoto))
        {
            PhotoWallUI_loaderhelp.ReleasePhoto(this, ref m_assetPhoto);
        }
    }

    void OnClick()
    {
        if (OnClickFrame != null)
        {
            OnClickFrame(this);
        }
    }

    void StopMyCoroutine()
    {
        if (m_coroutine != null)
        {
            StopCoroutine(m_coroutine);
            m_coroutine = null;
            foreach (Coroutine sub in m_subCoroutines)
            {
                if (sub != null)
                {
                    StopCoroutine(sub);
                }
            }
            m_subCoroutines.Clear();
            Loading = false;
        }
    }
}
