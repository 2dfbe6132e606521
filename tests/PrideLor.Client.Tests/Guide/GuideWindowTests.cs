using System;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Ress;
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
        // rhythm), as the table has them; tapping the rhythm row opens the rhythm guide's window.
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
            rows.GetChild(3).SendMessage("OnClick");
            TestWindows.TickUntilShown(UIFlag.ui_guiderhythm);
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
    }
}
