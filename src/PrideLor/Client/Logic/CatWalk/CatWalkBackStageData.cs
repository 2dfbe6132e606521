namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// Whether the player holds a room in the catwalk's backstage; released when the catwalk is
    /// left.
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
