using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.VIP
{
    public class VIPWindowTests : WindowTestBase
    {
        [Fact]
        public void TheLevelsStateOpensTheWindowAndALevelAsksForItsRewards()
        {
            Reply(GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, b => b.PutUShort(2),
                b => b.PutInt(2), b => b.PutByte(2), b => b.PutInt(1), b => b.PutByte(1));
            Frame();
            UCVIPRewardUI_Item[] levels = UIMgr.GetUIWnd(UIFlag.ui_ucvipreward).GetComponentsInChildren<UCVIPRewardUI_Item>();
            Assert.Equal(2, levels.Length);
            Assert.Equal("1", levels[0].transform.Find("m_LevelLabel").GetComponent<UILabel>().text);
            Assert.True(levels[0].transform.Find("m_CanRewardSign").gameObject.activeSelf);
            Assert.True(levels[1].transform.Find("m_HaveRewardSign").gameObject.activeSelf);

            levels[1].SendMessage("OnClick", levels[1].gameObject);
            Assert.Equal(2, Request(GameMsgType.MSG_C2S_GetUCVIPRewardDetail).GetInt());
        }
    }
}
