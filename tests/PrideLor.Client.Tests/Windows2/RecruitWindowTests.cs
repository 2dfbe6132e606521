using System;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Windows2
{
    public class RecruitWindowTests : WindowTestBase
    {
        private static Action<NetWriteBuffer> Tier(byte flag, byte level, int cumulation)
        {
            return b =>
            {
                b.PutByte(flag);
                b.PutByte(level);
                b.PutInt(cumulation);
                b.PutInt(100);
                b.PutUShort(0);
            };
        }

        [Fact]
        public void TheInvitersInfoOpensTheWindowAndOnlyATierWaitingToBeClaimedIsAskedFor()
        {
            Reply(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc, b => b.PutString("INV42"), b => b.PutInt(3),
                b => b.PutString("Invite friends"), b => b.PutUShort(2), Tier(1, 1, 1), Tier(0, 2, 3), b => b.PutString(""));
            Frame();
            Assert.Equal("INV42", Part<UILabel>(UIFlag.ui_recruit, "m_CodeLabel").text);
            RecruitUI_RewardItem[] tiers = UIMgr.GetUIWnd(UIFlag.ui_recruit).GetComponentsInChildren<RecruitUI_RewardItem>();
            Assert.Equal(2, tiers.Length);

            tiers[0].SendMessage("OnClickGet", tiers[0].gameObject);
            tiers[1].SendMessage("OnClickGet", tiers[1].gameObject);
            NetReadBuffer request = Request(GameMsgType.MSG_C2S_GetInvitationInviterReward);
            request.GetByte();
            Assert.Equal(2, request.GetByte());
        }
    }
}
