using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Match
{
    public class MatchWindowTests : WindowTestBase
    {
        // The score window's close leaves the mark award and shows the room's reward that the
        // server sent; closing the reward brings the room's scene and window back, the room kept.
        [Fact]
        public void ClosingTheScoreShowsTheRoomsRewardThenGoesBackToTheRoom()
        {
            RoomWholeInfo room = new RoomWholeInfo() { m_strRoomName = "Alice_room", m_bIsHost = true };
            room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 1001, m_RoleName = "Tester", m_nRoleType = (byte)RoleRoomType.Dancer });
            RoomData.Serialize(room, CreateRoomType.Normal);
            try
            {
                Reply(GameMsgType.MSG_S2C_RoomReward, b => b.PutUShort(2), b => { b.PutUInt(10001); b.PutUShort(1); b.PutInt(0); },
                    b => { b.PutUInt(30001); b.PutUShort(2); b.PutInt(0); });
                UIMgr.ShowUISync(UIFlag.ui_score, RoomData.GetRoomDancers());
                Tap(UIFlag.ui_score, "", "OnClickClose");
                Assert.Equal((byte)CreateRoomType.Normal, Request(GameMsgType.MSG_C2S_QuitMarkAward).GetByte());
                Assert.Equal(2, Part<UnityEngine.Transform>(UIFlag.ui_reward, "m_RewardList/m_RewardsGrid").GetComponentsInChildren<GlobUI_GoodsItem>().Length);

                Tap(UIFlag.ui_reward, "", "OnClickOK");
                for (int i = 0; i < 300 && !UIMgr.IsUIShowing(UIFlag.ui_room); i++)
                {
                    Frame();
                }
                Assert.True(UIMgr.IsUIShowing(UIFlag.ui_room));
                Assert.Equal("Alice_room", Part<UILabel>(UIFlag.ui_room, "m_RoomInfo/m_RoomName").text);
            }
            finally
            {
                RoomData.DestroyRoom();
            }
        }
    }
}
