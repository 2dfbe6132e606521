using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// A captured picture: its texture and the screen it is shared from.
/// </summary>
public class CaptureDataBase
{
    public delegate void CaptureCallback(CaptureDataBase data);

    /// <summary>
    /// Which way up the picture is kept.
    /// </summary>
    public enum TextureOrientation
    {
        Vertical,
    }

    public Texture2D m_Texture;
    public ShareUIFlag m_ShareUI = ShareUIFlag.None;

    public void ReleaseImage()
    {
        if (m_Texture != null)
        {
            Object.Destroy(m_Texture);
            m_Texture = null;
        }
    }
}
