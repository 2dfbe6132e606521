/// <summary>
/// Scene type of a catwalk PK stage: SendGetNextRoundInfo sets the next round going, also when the
/// scene is first entered.
/// </summary>
public abstract class ICatWalkScene : PrideLor.Client.Logic.IScenceType
{
    public abstract void SendGetNextRoundInfo(bool isEnterScene);
}
