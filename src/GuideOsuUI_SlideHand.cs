/*
 * Plays the hand sprite animation once at 5 frames per second, then slides this object from the
 * local origin to 300 units along x.
 */
using UnityEngine;

public class GuideOsuUI_SlideHand : MonoBehaviour 
{
    [SerializeField]
    private UISpriteAnimation m_Hand;

    private bool m_IsRun = false;
    private bool m_IsMove = false;
    private float m_MoveTime = 0f;

    private Vector3 m_Src = new Vector3(0f, 0f, 0f);
    private Vector3 m_Des = new Vector3(300f, 0f, 0f);

	private void Start () 
    {
        if (m_Hand != null)
        {
            m_Hand.enabled = true;
            m_Hand.framesPerSecond = 5;
            m_Hand.namePrefix = "shouzhi";
            m_Hand.loop = false;
            m_IsRun = true;
            m_Hand.Reset();
        }
	}
	
	/// <summary>
	/// The value t = (m_MoveTime - 0.2) / 0.2 is clamped to 0..1 by Lerp, so the hand waits 0.2 s
	/// and then moves over 0.2 s; at 0.3 s it is at x = 150. m_Hand is read only once Start has set
	/// m_IsRun, which requires m_Hand to be non-null.
	/// </summary>
	private void Update () 
    {
        if (m_IsRun && !m_Hand.isPlaying)
        {
            m_IsRun = false;
            m_IsMove = true;
        }

        if (m_IsMove)
        {
            m_MoveTime += Time.deltaTime;
            TweenMoveto((m_MoveTime - 0.2f) / 0.2f, m_Src, m_Des);
        }
	}

    private void TweenMoveto(float time, Vector3 src, Vector3 des)
    {
        transform.localPosition = Vector3.Lerp(src, des, time);
    }
}
