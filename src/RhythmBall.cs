using UnityEngine;

/// <summary>
/// A ball of the rhythm mode: its kind, and where it is hit (where the hit effect shows).
/// </summary>
public class RhythmBall : MonoBehaviour
{
    public RhythmBallType BallType;

    public Vector3 BeatPos
    {
        get { return transform.position; }
    }
}
