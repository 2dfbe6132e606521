namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// Missing from the first commit and written from its users (AmusementData, MainLogic, the
    /// amusement and message-box screens): whether the player holds a room in the catwalk's
    /// backstage; released when the catwalk is left.
    /// </summary>
    public class CatWalkBackStageData : InstanceBase<CatWalkBackStageData>
    {
        public bool HasRoom { get; set; }

        public void Release()
        {
            HasRoom = false;
        }
    }
}
