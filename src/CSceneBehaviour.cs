using UnityEngine;

/// <summary>
/// The root behaviour of the scene now loaded; there is one at a time, CSceneBehaviour.Current.
/// </summary>
public class CSceneBehaviour : SceneBehaviourBase
{
    private static CSceneBehaviour s_Current;

    [SerializeField]
    private PlayMakerFSM[] m_DanceEffect = new PlayMakerFSM[0];

    public static CSceneBehaviour Current
    {
        get { return s_Current; }
    }

    /// <summary>
    /// The scene's dance effects, one a dancer position.
    /// </summary>
    public PlayMakerFSM[] DanceEffect
    {
        get { return m_DanceEffect; }
    }

    void Awake()
    {
        s_Current = this;
    }

    void OnDestroy()
    {
        if (s_Current == this)
        {
            s_Current = null;
        }
    }

    /// <summary>
    /// The camera's fade-in as a CG starts: the scene camera plays its animation.
    /// </summary>
    public void CameraShowTime()
    {
        CSceneCamera sceneCamera = CameraControl as CSceneCamera;
        if (sceneCamera != null && sceneCamera.CameraAni != null)
        {
            sceneCamera.CameraAni.Play();
        }
    }

    /// <summary>
    /// Sent when the player enters the scene: the current scene behaviours take the player in.
    /// </summary>
    void PlayerEnterScene(bool bNewStyle)
    {
        if (CurScene != null)
        {
            StartCoroutine(CurScene.IEPlayerEnterScene(bNewStyle));
        }
    }
}
