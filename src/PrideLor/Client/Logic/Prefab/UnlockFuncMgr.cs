using PrideLor.Client.Network.NewGuide;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The tips of the functions a new level unlocks.
    /// </summary>
    public class UnlockFuncMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName { get { return "UnlockFunction"; } }

        protected override string EventDef { get { return "UNLOCK_FUNCTION_SHOW"; } }

        public void ShowToast(LevelUnlockInfo unlockInfo)
        {
            ShowPrefab(unlockInfo);
        }
    }
}
