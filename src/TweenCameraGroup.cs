using UnityEngine;

/// <summary>
/// The view-rect moves that bring LWStarPKScene's side cameras into or out of the screen together,
/// set in the scene.
/// </summary>
[System.Serializable]
public class TweenCameraGroup
{
    public TweenCameraViewRectMoveControl[] m_CameraAni = new TweenCameraViewRectMoveControl[0];
}
