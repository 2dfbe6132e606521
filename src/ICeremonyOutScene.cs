using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// Scene type of the lobby outside the dance-group ceremony: places the players on entering, and
/// new or returning players.
/// </summary>
public abstract class ICeremonyOutScene : PrideLor.Client.Logic.IScenceType
{
    public abstract void PlayerEnterScene(bool bNewStyle, bool bRefresh);
    public abstract void NewPlayerEnter(PlayerBase player);
    public abstract void OldPlayerEnter(PlayerBase player, CeremonyPlayerShowInfo playerInfo);
}
