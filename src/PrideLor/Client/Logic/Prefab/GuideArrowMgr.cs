/*
 * Shows the guide arrow prefab on a given node with a direction by passing an Info_GuideArrow to
 * ShowPrefab. It hides the arrow by broadcasting a hide event.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Guide;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The guide arrow, put on a node of a screen to point at it.
    /// </summary>
    public class GuideArrowMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName { get { return "GuideArrow"; } }

        protected override string EventDef { get { return "GUIDEARROW_SHOW"; } }

        public void AttachGuideArrow(Transform arrowNode, GuideArrowDir arrowDir)
        {
            Info_GuideArrow info = new Info_GuideArrow();
            info.mArrowNode = arrowNode;
            info.mArrowDir = arrowDir;
            ShowPrefab(info);
        }

        public void DettachGuideArrow()
        {
            // Sent without requiring a listener, so callers can detach without first checking
            // whether an arrow is up.
            Messenger.Broadcast("GUIDEARROW_HIDE", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
