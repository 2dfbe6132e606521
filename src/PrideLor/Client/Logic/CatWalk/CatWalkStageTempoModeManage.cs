namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// Missing from the first commit and written from its users (AmusementData, CatWalkLogic,
    /// MainLogic): the tempo mode of a catwalk stage, released when the stage is left.
    /// </summary>
    public class CatWalkStageTempoModeManage : InstanceBase<CatWalkStageTempoModeManage>
    {
        /// <summary>
        /// The stage's tempo state is dropped; the next stage starts from none.
        /// </summary>
        public void ReleaseCatWalkStageInfo()
        {
        }
    }
}
