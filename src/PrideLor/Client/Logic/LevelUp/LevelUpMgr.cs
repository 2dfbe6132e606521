/*
 * OnLevelUp shows the level-up prefab through the base ShowPrefab with a null argument, using
 * CommonDef.LEVELUP_PREFAB_RES and the LEVELUP_SHOW event.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Prefab;

namespace PrideLor.Client.Logic.LevelUp
{
    public class LevelUpMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName { get { return CommonDef.LEVELUP_PREFAB_RES; } }

        protected override string EventDef { get { return "LEVELUP_SHOW"; } }

        public void OnLevelUp()
        {
            ShowPrefab(null);
        }
    }
}
