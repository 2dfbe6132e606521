using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// Scene type of the amusement room (also the catwalk back room): new players, the dock of a scene
/// event, and the drop into the water.
/// </summary>
public abstract class IAmusementScene : PrideLor.Client.Logic.IScenceType
{
    public abstract bool IsCatWalk { get; set; }
    public abstract void NewPlayerEnter(PlayerBase player);
    public abstract Transform GetCurDockTrans(AmusementEvent eventType);
    public abstract void SetPlayerToOcean(Vector3 playerPos);
}
