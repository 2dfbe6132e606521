/*
 * Represents one entry of the scene list. InitScene stores the scene id and name and sets the
 * label. ResetScene starts an async icon load with a loading indicator. ReleasScene releases the
 * icon and puts back the default texture, which LoadIconFinish also falls back to when no texture
 * is found.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Loader;

public class MusicChooseUI_SceneItem : MonoBehaviour
{
    [SerializeField]
    private UITexture m_SceneIcon;

    [SerializeField]
    private GameObject m_LoadingTexture;

    [SerializeField]
    private Texture2D m_DefaultTex;

    [SerializeField]
    private UILabel m_SceneName;

    int mSceneID = 0;

    public int SceneID
    {
        get { return mSceneID; }
    }

    string mSceneName = string.Empty;

    public string SceneName
    {
        get { return mSceneName; }
    }

    CSceneInfo m_SceneInfo = null;


    public void InitScene(CSceneInfo sceneInfo)
    {
        mSceneID = sceneInfo.m_nSceneID;
        mSceneName = sceneInfo.m_strSceneName;

        // 显示文字
        m_SceneName.text = sceneInfo.m_strSceneName;

        m_SceneInfo = sceneInfo;
    }

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Does nothing until InitScene has supplied scene info.
    /// </summary>
    public void ResetScene()
    {
        if (m_SceneInfo != null)
        {
            EnableLoadingTexture(true);

            IconLoader.LoadTextureAsync(m_SceneInfo.m_strChooseMusicIcon, LoadIconFinish);
        }
    }

    public void ReleasScene()
    {
        if (m_SceneInfo != null)
        {
            IconLoader.ReleaseTexture(m_SceneInfo.m_strChooseMusicIcon, LoadIconFinish);
        }

        SetDefaultTexture();
    }

    void SetDefaultTexture()
    {
        m_SceneIcon.mainTexture = m_DefaultTex;
    }

    void LoadIconFinish(string strKey)
    {
        // The key argument is not used. The texture is fetched by the scene's own icon key, and
        // the loading indicator is then hidden.
        Texture texture = IconLoader.GetTexture(m_SceneInfo.m_strChooseMusicIcon);
        if (texture != null)
        {
            m_SceneIcon.mainTexture = texture;
        }
        else
        {
            SetDefaultTexture();
        }

        EnableLoadingTexture(false);
    }
}
