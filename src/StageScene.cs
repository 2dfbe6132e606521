using System.Collections;
using PrideLor.Client.Logic;

/// <summary>
/// Missing from the first commit and written from its users (MainLogic, UnityLogic, which look
/// for it on the current scene to tell whether the player is on the dance stage): the behaviour
/// of the stage scene a match is danced in.
/// </summary>
public class StageScene : IScenceType
{
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        yield break;
    }
}
