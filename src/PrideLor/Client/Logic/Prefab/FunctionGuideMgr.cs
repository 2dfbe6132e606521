/*
 * Shows the function guide prefab in one of five forms. Every public overload funnels into the
 * private Show. Show packs the tips, the stop flag, the handler, the show type and a loose object
 * array into a FunctionGuideInfo and passes it to ShowPrefab. The shorter overloads fill the
 * missing options with false and Vector3.zero; the arrow form also uses the UI layer and an empty
 * extra text. Detach hides whatever guide is up by broadcasting a hide event.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Guide;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The function guide: a dialog, alone or with an arrow, a tapping or pressing finger, or an
    /// arrow in a dimmed screen.
    /// </summary>
    public class FunctionGuideMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName { get { return "FunctionGuide"; } }

        protected override string EventDef { get { return "FUNCTIONGUIDE_SHOW"; } }

        /// <summary>
        /// showParams has no fixed shape: its order and types depend on showType. Whatever reads
        /// FunctionGuideInfo must unpack them in exactly the order each overload below passes them,
        /// so changing an order here means changing that reader too.
        /// </summary>
        private void Show(string tips, bool canStop, IFunctionHandler handler, FunctionGuideShowType showType, params object[] showParams)
        {
            FunctionGuideInfo info = new FunctionGuideInfo();
            info.mTips = tips;
            info.mCanStop = canStop;
            info.mHandler = handler;
            info.mShowType = showType;
            info.mParams = showParams;
            ShowPrefab(info);
        }

        public void ShowGuide(string tips, bool canStop, IFunctionHandler handler, string addTxt)
        {
            ShowGuide(tips, canStop, handler, addTxt, false, Vector3.zero);
        }

        public void ShowGuide(string tips, bool canStop, IFunctionHandler handler, string addTxt, bool useOwnOffset, Vector3 offset)
        {
            // Dialog params, in order: extra text, own-offset flag, offset.
            Show(tips, canStop, handler, FunctionGuideShowType.Dialog, addTxt, useOwnOffset, offset);
        }

        public void ShowGuideWithArrow(string tips, bool canStop, IFunctionHandler handler, Transform arrowNode, GuideArrowDir dir)
        {
            ShowGuideWithArrow(tips, canStop, handler, arrowNode, dir, GameLayer.UI, string.Empty);
        }

        public void ShowGuideWithArrow(string tips, bool canStop, IFunctionHandler handler, Transform arrowNode, GuideArrowDir dir, GameLayer layer, string addTxt)
        {
            ShowGuideWithArrow(tips, canStop, handler, arrowNode, dir, layer, addTxt, false, Vector3.zero, false, Vector3.zero);
        }

        public void ShowGuideWithArrow(string tips, bool canStop, IFunctionHandler handler, Transform arrowNode, GuideArrowDir dir, GameLayer layer, string addTxt,
            bool useOwnOffset, Vector3 offset, bool showBlocking, Vector3 arrowOffset)
        {
            // Arrow params, in order: node, direction, layer boxed as int, extra text, own-offset
            // flag, offset, blocking flag, arrow offset.
            Show(tips, canStop, handler, FunctionGuideShowType.DialogWithArrow, arrowNode, dir, (int)layer, addTxt, useOwnOffset, offset, showBlocking, arrowOffset);
        }

        public void ShowGuideWithFinger(string tips, bool canStop, IFunctionHandler handler, Transform arrowNode, Vector3 screenTL, Vector3 screenBR, GuideArrowDir dir, GameLayer layer)
        {
            ShowGuideWithFinger(tips, canStop, handler, arrowNode, screenTL, screenBR, dir, layer, false, Vector3.zero);
        }

        public void ShowGuideWithFinger(string tips, bool canStop, IFunctionHandler handler, Transform arrowNode, Vector3 screenTL, Vector3 screenBR, GuideArrowDir dir, GameLayer layer,
            bool useOwnOffset, Vector3 offset)
        {
            // Finger params, in order: node, screen top-left, screen bottom-right, direction,
            // layer as int, own-offset flag, offset. The long press form uses the same order.
            Show(tips, canStop, handler, FunctionGuideShowType.DialogWithFinger, arrowNode, screenTL, screenBR, dir, (int)layer, useOwnOffset, offset);
        }

        public void ShowGuideWithLongPress(string tips, bool canStop, IFunctionHandler handler, Transform arrowNode, Vector3 screenTL, Vector3 screenBR, GuideArrowDir dir, GameLayer layer)
        {
            ShowGuideWithLongPress(tips, canStop, handler, arrowNode, screenTL, screenBR, dir, layer, false, Vector3.zero);
        }

        public void ShowGuideWithLongPress(string tips, bool canStop, IFunctionHandler handler, Transform arrowNode, Vector3 screenTL, Vector3 screenBR, GuideArrowDir dir, GameLayer layer,
            bool useOwnOffset, Vector3 offset)
        {
            Show(tips, canStop, handler, FunctionGuideShowType.DialogWithLongPress, arrowNode, screenTL, screenBR, dir, (int)layer, useOwnOffset, offset);
        }

        public void ShowGuideWithArrowInBlocking(string tips, bool canStop, IFunctionHandler handler, Transform arrowNode, Vector3 blockTL, Vector3 blockBR, GuideArrowDir dir, GameLayer layer,
            bool useOwnOffset, Vector3 offset)
        {
            // Same order as the finger form, with the blocking area's corners in place of the
            // screen corners.
            Show(tips, canStop, handler, FunctionGuideShowType.DialogWithArrowInBlocking, arrowNode, blockTL, blockBR, dir, (int)layer, useOwnOffset, offset);
        }

        public void Detach()
        {
            // The mode lets the hide event be sent even when nothing is listening for it.
            Messenger.Broadcast("FUNCTIONGUIDE_HIDE", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
