namespace PrideLor.Client.Data.CatWalk
{
    /// <summary>
    /// Cat walk table.
    /// </summary>
    public class CatWalkDataInfoMgr : StaticDataMgrBase
    {
        /// <summary>
        /// Drops the catwalk's rules when the player leaves the world; the table keeps none yet.
        /// </summary>
        public void ReleaseRuleData()
        {
        }
    }
}
