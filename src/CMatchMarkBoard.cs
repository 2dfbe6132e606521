using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;

/// <summary>
/// The match's mark board. One CMatchMarkElem a dancer position; the rows are ranked by mark, the
/// highest first, at the rank places m_RankPos. In the heart beat mode, once the partners are
/// picked, the rows take their pair's colour and show the pair's mark (the sum of both partners'
/// marks).
/// </summary>
public class CMatchMarkBoard : MonoBehaviour
{
    [SerializeField]
    private CMatchMarkElem[] m_MarkElems;

    [SerializeField]
    private Transform[] m_RankPos;

    /// <summary>
    /// Shows a row for each dancer in the room, the rows in position order, marks at 0.
    /// </summary>
    public void InitBoard()
    {
        int rank = 0;
        for (int pos = 0; pos < m_MarkElems.Length; pos++)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
            CMatchMarkElem elem = m_MarkElems[pos];
            if (elem == null)
            {
                continue;
            }
            elem.gameObject.SetActive(player != null);
            if (player != null)
            {
                elem.InitElem(player.RoleName, rank, CommonLogicData.IsMainPlayer(player.RoleID));
                if (RoomData.DanceMode == RoomDanceMode.TEAM)
                {
                    elem.SetColor(player.TeamColor);
                }
                PlaceElem(elem, rank);
                rank++;
            }
        }
    }

    /// <summary>
    /// Shows the dancer's mark and ranks the rows again.
    /// </summary>
    public void RefreshMark(int pos)
    {
        RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
        if (player == null || pos < 0 || pos >= m_MarkElems.Length || m_MarkElems[pos] == null)
        {
            return;
        }
        m_MarkElems[pos].UpdateMark(player.MarkInfo.Mark);
        RankElems();
    }

    public void InitHeartBeatMarkBoard()
    {
        for (int pos = 0; pos < m_MarkElems.Length; pos++)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
            if (player != null && m_MarkElems[pos] != null && player.HBTeam != HeartBeatTeam.NONE)
            {
                m_MarkElems[pos].SetColor((RoomTeamColor)(byte)player.HBTeam);
                RefreshHeartBeatMark(pos);
            }
        }
    }

    public void RefreshHeartBeatMark(int pos)
    {
        RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
        if (player == null || player.HBTeam == HeartBeatTeam.NONE)
        {
            RefreshMark(pos);
            return;
        }
        uint pairMark = 0;
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer other = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (other != null && other.HBTeam == player.HBTeam)
            {
                pairMark += other.MarkInfo.Mark;
            }
        }
        for (int i = 0; i < m_MarkElems.Length; i++)
        {
            RoomPlayer other = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (other != null && other.HBTeam == player.HBTeam && m_MarkElems[i] != null)
            {
                m_MarkElems[i].UpdateMark(pairMark);
            }
        }
        RankElems();
    }

    /// <summary>
    /// True when no other dancer has a higher mark than the dancer at pos.
    /// </summary>
    public bool IsTopMark(int pos)
    {
        RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
        if (player == null)
        {
            return false;
        }
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer other = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (other != null && other.MarkInfo.Mark > player.MarkInfo.Mark)
            {
                return false;
            }
        }
        return true;
    }

    private void RankElems()
    {
        // Each row's rank is the number of rows with a higher mark, or an equal mark at a lower
        // position.
        for (int pos = 0; pos < m_MarkElems.Length; pos++)
        {
            CMatchMarkElem elem = m_MarkElems[pos];
            if (elem == null || !elem.gameObject.activeSelf)
            {
                continue;
            }
            int rank = 0;
            for (int other = 0; other < m_MarkElems.Length; other++)
            {
                CMatchMarkElem otherElem = m_MarkElems[other];
                if (other != pos && otherElem != null && otherElem.gameObject.activeSelf &&
                    (otherElem.Mark > elem.Mark || (otherElem.Mark == elem.Mark && other < pos)))
                {
                    rank++;
                }
            }
            if (rank != elem.Pos)
            {
                elem.UpdatePos(rank);
                PlaceElem(elem, rank);
            }
        }
    }

    private void PlaceElem(CMatchMarkElem elem, int rank)
    {
        if (m_RankPos != null && rank < m_RankPos.Length && m_RankPos[rank] != null)
        {
            elem.transform.position = m_RankPos[rank].position;
        }
    }
}
