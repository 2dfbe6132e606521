using System;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.ModeTable
{
    /// <summary>
    /// The dance mode table shipped in assets/StaticData, loaded with the login screen's required
    /// tables, as the settings window's guide list reads it.
    /// </summary>
    public class ModeTableTests : IDisposable
    {
        private IUnityLogic m_UnityLogic = CommonLogicData.UnityLogic;

        public ModeTableTests()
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
    }
}
