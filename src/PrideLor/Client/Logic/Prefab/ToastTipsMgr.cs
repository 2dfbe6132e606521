/*
 * Shows a toast prefab with a text and a display time. Every call also writes the text to the
 * Unity log.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// Toasts: short texts that rise over the screen and fade.
    /// </summary>
    public class ToastTipsMgr : DynamicPrefabMgrBase
    {
        private const float DEFAULT_DELAY = 2f;

        protected override string PrefabName { get { return "ToastTips"; } }

        protected override string EventDef { get { return "TOASTTIPS_SHOW"; } }

        public void ShowToast(string tips)
        {
            // Behaves the same as the one-argument ShowToastMulti; both use the two-second
            // default.
            ShowToastMulti(tips, DEFAULT_DELAY);
        }

        public void ShowToastMulti(string tips)
        {
            ShowToastMulti(tips, DEFAULT_DELAY);
        }

        public void ShowToastMulti(string tips, float delay)
        {
            UnityEngine.Debug.Log("Toast: " + tips);
            ShowPrefab(new ToastTipInfo(tips, delay));
        }
    }
}
