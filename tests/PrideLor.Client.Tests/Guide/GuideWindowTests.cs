using System;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Guide
{
    public class GuideWindowTests : IDisposable
    {
        private IUnityLogic m_UnityLogic = CommonLogicData.UnityLogic;

        public GuideWindowTests()
        {
            TestWindows.Install();
            CommonLogicData.RegisteredUnityLogic(new UnityLogic());
            MainCoroutine.InitMainCoroutine();
        }

        public void Dispose()
        {
            NewGuideData.m_GuideStepComplete = true;
            TestWindows.PutAway();
            CommonLogicData.RegisteredUnityLogic(m_UnityLogic);
        }

        // The guide list offers the four modes that have a guide (tradition, osu, audition,
        // rhythm), as the table has them; tapping the osu row opens the osu guide's window.
        [Fact]
        public void TheGuideListOffersTheTablesGuidedModesAndOpensTheirGuide()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            NewGuideData.m_GuideStepComplete = false;
            UIMgr.ShowUISync(UIFlag.ui_allgamesetting);
            UIWnd settings = TestWindows.TickUntilShown(UIFlag.ui_allgamesetting);
            settings.transform.Find("m_ViewGuid").GetComponent<UIViewGuide_Ctrl>().ShowViewGuide(true);

            Transform rows = settings.transform.Find("m_ViewGuid/m_ItemList/m_ItemsGrid");
            Assert.Equal(4, rows.childCount);
            rows.GetChild(1).SendMessage("OnClick");
            TestWindows.TickUntilShown(UIFlag.ui_guideosu);
        }

        // The traditional mode's guide opens its tutorial window, whose drum tutorial runs while
        // it shows; a lost connection hides the guide and so stops the tutorial.
        [Fact]
        public void TheTraditionalGuideRunsItsTutorialUntilTheGuideIsHidden()
        {
            IEnumerator guide = MainLogic.SwitchToGuide(SongMode.Tradition, false, new GuideSwitchInfo(UIFlag.ui_allgamesetting, null));
            while (guide.MoveNext())
            {
                Engine.Tick(0.033f);
            }
            UIWnd window = TestWindows.TickUntilShown(UIFlag.ui_guide);
            Assert.True(TestWindows.Part(window, "m_Match").activeInHierarchy);

            ProcGuideControl.HideGuide();
            Assert.False(UIMgr.IsUIShowing(UIFlag.ui_guide));
            Assert.False(TestWindows.Part(window, "m_Match").activeSelf);
        }

        // The novice lesson shows its tips in the guide dialog, which the dialog's listener opens;
        // at the style guide a style is picked and confirmed, and the choice goes to the server.
        [Fact]
        public void TheNoviceLessonShowsItsTipsAndSendsTheConfirmedStyle()
        {
            GameObject listener = new GameObject("GuideDialogListener");
            listener.AddComponent<GuideDialogListener>();
            using (WindowServer server = new WindowServer())
            {
                Engine.Tick(0.033f);
                UIWnd lesson = TestWindows.Show<NoviceTeachContr>(UIFlag.ui_noviceteaching, null);
                UIWnd dialog = UIMgr.GetUIWnd(UIFlag.ui_guidedialog);
                Assert.True(UIMgr.IsUIShowing(UIFlag.ui_guidedialog));
                Assert.Equal("NoviceTeach_Tips", TestWindows.Text(dialog, "m_LabelContent"));
                dialog.gameObject.SendMessage("OnClickNext");
                Assert.Equal(1, server.Next(GameMsgType.MSG_C2S_GuideStep).GetByte());

                TestWindows.Part(lesson, "m_OnClickInt[2]").SendMessage("OnClick");
                TestWindows.Part(lesson, "m_ConfirmButton").SendMessage("OnClick");
                Assert.Equal("NoviceTeach_Confirm", server.Tip());
                Assert.Equal(2, server.Next(GameMsgType.MSG_C2S_SelectFace).GetByte());
            }
            UnityEngine.Object.DestroyImmediate(listener);
        }
    }
}
