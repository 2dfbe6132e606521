/*
 * Fades a UI object out with a TweenAlpha and registers itself with the current LanternScene under
 * its configured type. Registration is tried in Start and retried every frame until the scene
 * accepts it, and OnDestroy removes it by type. The tween is created on the first fade and reused
 * afterwards. Enabling, disabling or calling ResetTweenAlpha puts it back to its start and stops
 * it.
 */
using UnityEngine;
using PrideLor.Client.Logic.Lantern;

public enum LanternTweenAlphaType
{
    TAT_Null = 0,
    TAT_SceneFadeOut,
    eTTA_init,
    Image,
    BookSpine,
    MagicBook,
    SectionBg,
    SectionBtn
}

public class LanternTweenAlphaControl : MonoBehaviour
{
    [SerializeField]
    private LanternTweenAlphaType   m_TweenAlphaType   = LanternTweenAlphaType.TAT_Null;

    private bool                    m_bHasRegister     = false;
    private TweenAlpha              m_TweenAlpha       = null;

    public LanternTweenAlphaType TweenAlphaType { get { return m_TweenAlphaType; } }

    /// <summary>
    /// The first call creates a 0.3 second tween to alpha 0 and sets its start to 1. Later calls
    /// reuse it, restoring from and to and playing forward. The receiver and finish method are
    /// replaced on every call.
    /// </summary>
    public void DoAlphaFadeOut(GameObject eventReceiver, string funcName)
    {
        if (m_TweenAlpha == null)
        {
            m_TweenAlpha = TweenAlpha.Begin(gameObject, 0.3f, 0.0f);
            m_TweenAlpha.from = 1.0f;
            m_TweenAlpha.eventReceiver = eventReceiver;
            m_TweenAlpha.callWhenFinished = funcName;
        }
        else
        {
            m_TweenAlpha.from = 1.0f;
            m_TweenAlpha.to = 0.0f;
            m_TweenAlpha.eventReceiver = eventReceiver;
            m_TweenAlpha.callWhenFinished = funcName;
            m_TweenAlpha.Play(true);
        }
    }

    public void ResetTweenAlpha()
    {
        // Skipped while the object itself is inactive.
        if (gameObject.activeSelf && m_TweenAlpha != null)
        {
            m_TweenAlpha.Reset();
            m_TweenAlpha.enabled = false;
        }
    }

    /// <summary>
    /// Resetting on enable and disable keeps a re-shown object from resuming a partial fade.
    /// </summary>
    void OnEnable()
    {
        if (m_TweenAlpha != null)
        {
            m_TweenAlpha.Reset();
            m_TweenAlpha.enabled = false;
        }
    }

    void OnDisable()
    {
        if (m_TweenAlpha != null)
        {
            m_TweenAlpha.Reset();
            m_TweenAlpha.enabled = false;
        }
    }

    void OnDestroy()
    {
        DeregisterTweenAlphaControlToScene();
    }

    void Start()
    {
        RegisterTweenAlphaControlToScene();
    }

    /// <summary>
    /// Retries each frame until RegisterTweenAlphaControl returns true, since the scene or its
    /// LanternScene may not be available at Start.
    /// </summary>
    void Update()
    {
        if (!m_bHasRegister)
        {
            RegisterTweenAlphaControlToScene();
        }
    }

    private void RegisterTweenAlphaControlToScene()
    {
        if (CSceneBehaviour.Current != null)
        {
            LanternScene lanternScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (lanternScene != null)
            {
                m_bHasRegister = lanternScene.RegisterTweenAlphaControl(this);
            }
        }
    }

    private void DeregisterTweenAlphaControlToScene()
    {
        if (CSceneBehaviour.Current != null)
        {
            LanternScene lanternScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (lanternScene != null)
            {
                // Deregistration passes only the type, not this instance.
                lanternScene.DeregisterTweenAlphaControl(m_TweenAlphaType);
            }
        }
    }
}
