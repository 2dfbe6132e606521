/*
 * Adjust moves the object's local x and y to a configured pad position, keeping z, and multiplies
 * its scale and each non-null particle effect's start size by one pad scale factor.
 */
using UnityEngine;

public class AuditionAdjustItem : MonoBehaviour
{

    [SerializeField]
    private UnityEngine.Vector3 m_PadPos = Vector3.zero;

    [SerializeField]
    private float m_PadScale;

    [SerializeField]
    ParticleSystem[] m_Effect;

    public void Adjust()
    {
        var tPos = transform.localPosition;
        tPos.x = m_PadPos.x;
        tPos.y = m_PadPos.y;
        transform.localPosition = tPos;

        transform.localScale *= m_PadScale;

        for (int i = 0; i < m_Effect.Length; i++)
        {
            var tPar = m_Effect[i];
            if (tPar != null)
            {
                tPar.startSize *= m_PadScale;
            }
        }
    }
}
