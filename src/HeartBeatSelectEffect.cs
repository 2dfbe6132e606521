/*
 * Flies a particle effect to a target transform, then plays a second effect attached to it, and
 * destroys itself once that effect has ended.
 */
using UnityEngine;

public class HeartBeatSelectEffect : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_MoveEffect;
    [SerializeField]
    private ParticleSystem m_TargetEffect;

    private Transform m_Target;
    private bool m_Finish;

    public void StartSpringPos(Transform target)
    {
        this.m_Target = target;
        // The spring ignores time scale and on arrival calls PlayTargetEffect by name on this
        // object; target must not be null.
        SpringPosition springPos = SpringPosition.Begin(gameObject, target.position, 3);
        springPos.ignoreTimeScale = true;
        springPos.eventReceiver = gameObject;
        springPos.callWhenFinished = "PlayTargetEffect";
    }

    void PlayTargetEffect()
    {
        // Parenting to the target makes the effect follow it after arrival.
        transform.parent = m_Target;
        transform.localPosition = Vector3.zero;
        m_MoveEffect.gameObject.SetActive(false);
        m_TargetEffect.gameObject.SetActive(true);
        m_Finish = true;
    }

    void FinishSpringPos()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        // m_Finish keeps the object alive until the target effect has been started.
        if (m_Finish && !m_TargetEffect.isPlaying)
        {
            FinishSpringPos();
        }
    }
}
