using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;

/// <summary>
/// Where the dancers stand. Their places are taken as the match begins; once the partners are
/// picked, each pair moves over MoveTime seconds to two places side by side (LEFT to the first two,
/// RIGHT to the last two, each pair in position order), then the callback runs.
/// </summary>
public class HeartBeatDancerPos
{
    private const float MoveTime = 1.0f;

    private Vector3[] mStartPos = new Vector3[4];
    private Vector3[] mFromPos = new Vector3[4];
    private Vector3[] mToPos = new Vector3[4];
    private bool mMoving;
    private float mMoveTime;
    private Callback mOnArrive;

    public void InitDancerPos()
    {
        mMoving = false;
        for (int pos = 0; pos < 4; pos++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                mStartPos[pos] = player.cachedTransform.position;
            }
        }
    }

    public void HeartBeatTeamPos(Callback onArrive)
    {
        int place = 0;
        for (HeartBeatTeam team = HeartBeatTeam.LEFT; team < HeartBeatTeam.MAX; team++)
        {
            for (int pos = 0; pos < 4; pos++)
            {
                RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
                PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
                if (info != null && player != null && info.HBTeam == team)
                {
                    mFromPos[pos] = player.cachedTransform.position;
                    mToPos[pos] = mStartPos[place];
                    place++;
                }
            }
        }
        mOnArrive = onArrive;
        mMoveTime = 0f;
        mMoving = true;
    }

    public void OnUpdate(float deltaTime)
    {
        if (!mMoving)
        {
            return;
        }
        mMoveTime += deltaTime;
        float t = Mathf.Clamp01(mMoveTime / MoveTime);
        for (int pos = 0; pos < 4; pos++)
        {
            RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
            PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
            if (info != null && player != null && info.HBTeam != HeartBeatTeam.NONE)
            {
                player.cachedTransform.position = Vector3.Lerp(mFromPos[pos], mToPos[pos], t);
            }
        }
        if (t >= 1f)
        {
            mMoving = false;
            if (mOnArrive != null)
            {
                mOnArrive();
            }
        }
    }
}
