using UnityEngine;

/// <summary>
/// Missing from the first commit and written from its user (LWStarPKScene): the view-rect moves
/// that bring the side cameras into or out of the screen together, set in the scene.
/// </summary>
[System.Serializable]
public class TweenCameraGroup
{
    public TweenCameraViewRectMoveControl[] m_CameraAni = new TweenCameraViewRectMoveControl[0];
}
