using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Missing from the first commit and written from its user (CHeartBeatMatch, which sets the ball
/// speed from the distance to the check point and steps it each frame): the drum section's balls
/// of the heart beat stage. Each OnRoundBall event puts a ball of its type at the begin point; the
/// balls move toward the check point at BallSpeed on the match clock and go once past it.
/// </summary>
public class CHeartBeatTGAni : MonoBehaviour
{
    [SerializeField]
    private CHeartBeatMatch m_Match;

    [SerializeField]
    private Transform m_BeginPos;

    [SerializeField]
    private Transform m_CheckPos;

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

    private void OnRoundBall(TimeLineElement tle)
    {
        if (m_BallPrefab == null)
        {
            return;
        }
        GameObject ball = Instantiate(m_BallPrefab, m_BeginPos.position, Quaternion.identity) as GameObject;
        if (ball != null)
        {
            ball.name = ((TaiguBallType)tle.GetParamByIndex(0)).ToString();
            ball.transform.parent = transform;
            ball.transform.position = m_BeginPos.position;
            mBalls.Add(ball);
        }
    }
}
