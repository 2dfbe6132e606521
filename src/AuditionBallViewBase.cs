/*
 * AuditionBallView switches a ball between a normal object and a pressed object and replays a
 * light animation and an effect on a hit. AuditionBallViewBase is the abstract set of calls that
 * AuditionBall makes, so another view could be swapped in. InitBallView replaces the normal object
 * with the sprite that AuditionBall picked, and OnResetView restores the cached tint and the
 * normal state for reuse from the pool.
 */
using UnityEngine;

/// <summary>
/// script for Audition Ball
/// </summary>
public class AuditionBallView : AuditionBallViewBase
{
    /// <summary>
    ///  normal state 
    /// </summary>
    [SerializeField]
    private GameObject m_Normal;

    /// <summary>
    /// press state
    /// </summary>
    [SerializeField]
    private GameObject m_Press;

    [SerializeField]
    private GameObject m_Effect;

    /// <summary>
    /// star light animation ani
    /// </summary>
    [SerializeField]
    private Animation m_LightAni;

    private Material m_Mat;
    private Color m_MatColor = Color.white;


    private void Start()
    {
        // Caches the light material and its starting _TintColor, so OnResetView can restore the
        // tint on pooled balls.
        m_Mat = m_LightAni.gameObject.renderer.material;
        if (m_Mat != null)
        {
            m_MatColor = m_Mat.GetColor("_TintColor");
        }
        OnResetView();
    }

    public override void InitBallView(GameObject normalObj)
    {
        // Replaces the serialized normal object with the sprite AuditionBall chose.
        m_Normal = normalObj;
    }

    public override void OnNormalState()
    {
        m_Normal.SetActive(true);
        m_Press.SetActive(false);
    }

    public override void OnBeatState()
    {
        OnShowEffect();
    }

    public override void OnShowEffect()
    {
        m_Press.SetActive(true);
        m_Normal.SetActive(false);
        // Turning the effect off then on restarts it even if it is still active from an earlier
        // hit.
        m_Effect.SetActive(false);
        m_Effect.SetActive(true);
        m_LightAni.Stop();
        m_LightAni.Play();
    }

    public override void OnResetView()
    {
        if (m_Mat != null)
        {
            m_Mat.SetColor("_TintColor", m_MatColor);
        }
        // Also stops the light animation and returns to the normal state, for a ball taken from
        // the pool.
        m_Effect.SetActive(false);
        m_LightAni.Stop();
        OnNormalState();
    }
}

public abstract class AuditionBallViewBase : MonoBehaviour
{
    public abstract void InitBallView(GameObject normalObj);

    public abstract void OnNormalState();

    public abstract void OnBeatState();
    public abstract void OnShowEffect();
    public abstract void OnResetView();
}
