using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A picture taken through cameras, drawn one over the other in list order. The engine stand-in
/// draws nothing, so the picture is blank at the size asked.
/// </summary>
public class CaptureCameraData : CaptureDataBase
{
    public CaptureCameraData CaptureCamera(List<Camera> cameras, int width, int height)
    {
        return CaptureCamera(cameras, width, height, TextureOrientation.Vertical);
    }

    public CaptureCameraData CaptureCamera(List<Camera> cameras, int width, int height, TextureOrientation orientation)
    {
        ReleaseImage();
        m_Texture = new Texture2D(width, height);
        return this;
    }
}
