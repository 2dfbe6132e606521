/*
 * Shows the login prefab through the base prefab manager, passing no data (ShowPrefab gets null).
 */
namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The login screen.
    /// </summary>
    public class LoginUIMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName { get { return "LoginUI"; } }

        protected override string EventDef { get { return "LOGINUI_SHOW"; } }

        public void ShowLoginUI()
        {
            ShowPrefab(null);
        }
    }
}
