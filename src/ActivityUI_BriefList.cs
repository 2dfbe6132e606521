using System.Collections;
using UnityEngine;

/// <summary>
/// The activity brief list; StartMoveBrief slides it back to its shown position in a coroutine.
/// </summary>
public class ActivityUI_BriefList : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_ShowPos = Vector3.zero;
    [SerializeField]
    private float m_MoveTime = 0.3f;

    public void StartMoveBrief()
    {
        StopAllCoroutines();
        StartCoroutine(MoveBrief());
    }

    private IEnumerator MoveBrief()
    {
        Vector3 from = transform.localPosition;
        float time = 0f;
        while (time < m_MoveTime)
        {
            time += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(from, m_ShowPos, time / m_MoveTime);
            yield return null;
        }
        transform.localPosition = m_ShowPos;
    }
}
