/*
 * Wraps one named extra texture. LoadTexture queues a callback and starts an async load.
 * OnFinishLoad hands the texture to the queued callbacks once and then clears them. ReleaseTexture
 * removes the latest callback and releases the texture.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using UnityEngine;


[System.Serializable]
public class UIExtraLoader
{
    [SerializeField]
    string m_Name;
    Callback<Texture> m_TexCallback;
    Callback<Texture> m_newCallBack;
    public void LoadTexture(Callback<Texture> texCallback)
    {       
        m_newCallBack = texCallback;
        m_TexCallback += m_newCallBack;
        
        ExtraLoader.LoadExtraTextureAsync(m_Name, OnFinishLoad);                
    }

    public void ReleaseTexture()
    {
        m_TexCallback -= m_newCallBack;      
        ExtraLoader.ReleaseExtraTexture(m_Name, OnFinishLoad);
    }

    void OnFinishLoad(string name)
    {
        if (m_TexCallback != null)
        {
            m_TexCallback(ExtraLoader.GetExtraTexture(name));
            m_TexCallback = null; 
        }
    }
}
