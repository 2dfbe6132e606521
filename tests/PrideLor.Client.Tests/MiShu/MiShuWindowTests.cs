using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.MiShu
{
    public class MiShuWindowTests : WindowTestBase
    {
        // The push tab lists each pushed function in a row of its own, and a row's go-to button
        // takes the player to the function: the cat treasure asks for its info.
        [Fact]
        public void ThePushTabListsEachFunctionAndGoesToIt()
        {
            PushFuncData.InitFuncDicData(new List<PushFunctionInfo>
            {
                new PushFunctionInfo { m_functionID = 1, m_strName = "Treasure", m_JumpType = JumpType.Target_CatTreasure, m_completeReward = new RewardItem() },
                new PushFunctionInfo { m_functionID = 2, m_strName = "Welfare", m_JumpType = JumpType.Target_Welfare, m_completeReward = new RewardItem() },
            }, false);
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_mishu, null, UIFlag.ui_world);
                Tap(UIFlag.ui_mishu, "", "OnClickPushFunc");
                Frame();
                PushFuncItem[] rows = UIMgr.GetUIWnd(UIFlag.ui_mishu).GetComponentsInChildren<PushFuncItem>();
                Assert.Equal(2, rows.Length);
                Assert.Equal("Welfare", rows[1].transform.Find("m_TitleLbl").GetComponent<UILabel>().text);
                rows[0].gameObject.SendMessage("OnClickGoToBtn");
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_GetCatTreasureInfo).GetByte());
            }
            finally
            {
                PushFuncData.InitFuncDicData(null, false);
            }
        }
    }
}
