using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ball track that the ball stages' animations (CHeartBeatTGAni, RainbowAnimation,
/// RhythmAnimation) share; their matches set the ball speed and step it each frame. A ball that
/// the mode's event adds starts at the begin point, moves toward the check point at BallSpeed on
/// the match clock and goes once past it.
/// </summary>
public abstract class CMatchBallAnimation : MonoBehaviour
{
    [SerializeField]
    private CMatchBase m_Match;

    [SerializeField]
    protected Transform m_BeginPos;

    [SerializeField]
    protected Transform m_CheckPos;

    [SerializeField]
    private GameObject m_BallPrefab;

    private float mBallSpeed;
    private List<GameObject> mBalls = new List<GameObject>();

    public float BallSpeed
    {
        set { mBallSpeed = value; }
    }

    public void OnUpdate()
    {
        float direction = m_CheckPos.position.x >= m_BeginPos.position.x ? 1f : -1f;
        float move = m_Match.DeltaTime * mBallSpeed * direction;
        for (int i = mBalls.Count - 1; i >= 0; i--)
        {
            GameObject ball = mBalls[i];
            Vector3 pos = ball.transform.position;
            pos.x += move;
            ball.transform.position = pos;
            if ((pos.x - m_CheckPos.position.x) * direction > 0f)
            {
                mBalls.RemoveAt(i);
                Destroy(ball);
            }
        }
    }

    /// <summary>
    /// A new ball at the begin point; null where there is no ball prefab.
    /// </summary>
    protected GameObject AddBall()
    {
        if (m_BallPrefab == null)
        {
            return null;
        }
        GameObject ball = Instantiate(m_BallPrefab, m_BeginPos.position, Quaternion.identity) as GameObject;
        if (ball != null)
        {
            ball.transform.parent = transform;
            ball.transform.position = m_BeginPos.position;
            mBalls.Add(ball);
        }
        return ball;
    }
}
