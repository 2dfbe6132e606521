using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Mall
{
    public class MallWindowTests : WindowTestBase
    {
        // A limited-edition buy's answer asks for the page again and shows the money that the
        // server has set since, as the window's refresh does.
        [Fact]
        public void ALimitedEditionBuysAnswerAsksForThePageAgainAndShowsTheMoney()
        {
            CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
            CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr();
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_specialmall, UIFlag.ui_world, UIFlag.ui_world);
                Frame();
                Request(GameMsgType.MSG_C2S_RequestLimitedEditionList);
                Reply(GameMsgType.MSG_S2C_RefreshPt, b => b.PutUInt(900), b => b.PutUInt(1000));
                Assert.Equal("0", Part<UILabel>(UIFlag.ui_specialmall, "m_LimitedEdition/m_MCount").text);

                Reply(GameMsgType.MSG_S2C_RequestLimitedEditionBuyItemRes);
                NetReadBuffer page = Request(GameMsgType.MSG_C2S_RequestLimitedEditionList);
                Assert.False(page.GetBool());
                Assert.Equal("900", Part<UILabel>(UIFlag.ui_specialmall, "m_LimitedEdition/m_MCount").text);

                // Its close goes back to the window it came from, as the other shops' do.
                Tap(UIFlag.ui_specialmall, "", "OnClickCloseBtn");
                Assert.False(UIMgr.IsUIShowing(UIFlag.ui_specialmall));
            }
            finally
            {
                Object.DestroyImmediate(CommonLogicData.MainPlayer.gameObject);
                CommonLogicData.MainPlayer = null;
            }
        }
    }
}
