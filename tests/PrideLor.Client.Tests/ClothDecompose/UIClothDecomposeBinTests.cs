/*
 * Drives the cloth-decompose window end to end: a WindowServer answers its info request, clicking
 * the first grid's bin moves that bin's PlayMaker FSM to Open, and a delivered decompose result
 * must not show the reward window until ticks let the FSM run. The unity logic, the net observer
 * and ClothDecomposeData are global, so the finally block restores or clears them whatever the
 * asserts do.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.ClothDecompose
{
    public class UIClothDecomposeBinTests : PlaceholderWindowTestBase
    {
        // The bin opens with the choice, and a decompose's answer shows its surprise reward once
        // the bin's FSM has told the bin that it shook.
        [Fact]
        public void TheBinOpensWithTheChoiceAndShowsTheAnswerOnceItHasShaken()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ClothDecomposeLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // The unity logic that opens the reward window, as MainLogic registers it.
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            // Swapped in before any window opens so a reward window can be shown; the value saved
            // just above is put back in the finally block.
            CommonLogicData.RegisteredUnityLogic(new UnityLogic());
            try
            {
                using (WindowServer server = new WindowServer())
                {
                    UIMgr.ShowUISync(UIFlag.ui_clothdecompose, UIFlag.ui_itembag, null, UIFlag.ui_itembag);
                    server.Next(GameMsgType.MSG_C2S_GetClothDecomposeInfo);
                    Engine.Tick(0.03f);
                    UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_clothdecompose);
                    PlayMakerFSM bin = TestWindows.Part<PlayMakerFSM>(wnd, "m_Grids[0]/m_Bin/m_PlayMaker");

                    TestWindows.Part(wnd, "m_Grids[0]").SendMessage("OnClickBin");
                    Assert.Equal("Open", bin.Fsm.ActiveState.Name);
                    // The result body is written field by field in the order the decoder reads it,
                    // so changing one type or count shifts every later field.
                    LogicNet.Deliver(GameMsgType.MSG_S2C_ClothDecomposeResult, LogicNet.Body(b => b.PutInt(0), b => b.PutUShort(0),
                        b => b.PutUShort(1), b => b.PutUInt(10001), b => b.PutUShort(1), b => b.PutInt(0)));
                    // Checked right after delivery, because the reward has to wait for the shake.
                    Assert.False(UIMgr.IsUIShowing(UIFlag.ui_reward));
                    TestWindows.TickUntilShown(UIFlag.ui_reward);
                }
            }
            finally
            {
                observer.Disable();
                ClothDecomposeData.ClearData();
                CommonLogicData.RegisteredUnityLogic(unityLogic);
            }
        }
    }
}
