using System;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Tests.Logic;
using PrideLor.Client.Tests.UI;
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

        private static void Run(IEnumerator itor)
        {
            while (itor.MoveNext())
            {
                Engine.Tick(0.033f);
            }
        }

        private static UIWnd TickUntilShown(UIFlag flag)
        {
            for (int i = 0; i < 300 && !UIMgr.IsUIShowing(flag); i++)
            {
                Engine.Tick(0.033f);
            }
            Assert.True(UIMgr.IsUIShowing(flag));
            return UIMgr.GetUIWnd(flag);
        }

        // The guide list offers the four modes that have a guide (tradition, osu, audition,
        // rhythm), as the table has them; tapping the rhythm row opens the rhythm guide's window.
        [Fact]
        public void TheGuideListOffersTheTablesGuidedModesAndOpensTheirGuide()
        {
            Run(ClientResourcesMgr.LoadRequiredResource());
            NewGuideData.m_GuideStepComplete = false;
            UIMgr.ShowUISync(UIFlag.ui_allgamesetting);
            UIWnd settings = TickUntilShown(UIFlag.ui_allgamesetting);
            settings.transform.Find("m_ViewGuid").GetComponent<UIViewGuide_Ctrl>().ShowViewGuide(true);

            Transform rows = settings.transform.Find("m_ViewGuid/m_ItemList/m_ItemsGrid");
            Assert.Equal(4, rows.childCount);
            rows.GetChild(3).SendMessage("OnClick");
            TickUntilShown(UIFlag.ui_guiderhythm);
        }
    }
}
