using UnityEngine;

/// <summary>
/// The shots that play one after another for one part of the show, set in the scene.
/// </summary>
public class CameraAniPack : MonoBehaviour
{
    public CameraAniNode[] m_ArrCameraAniNode = new CameraAniNode[0];
}
