using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// The room scene's part in a room, by dancer seat: a player entering it, its transform, its
    /// state display and its team light curtain.
    /// </summary>
    public abstract class IRoomScene : IScenceType
    {
        public abstract void NewPlayerEnter(int nPos, PlayerBase player);
        public abstract Transform GetPosTransForm(int nPos);
        public abstract void ChangePlayerState(int nPos, RoleRoomState state, bool bHost, bool bShow);
        public abstract void SetLightCurtainState(int nPos, RoomTeamColor teamColor);
    }
}
