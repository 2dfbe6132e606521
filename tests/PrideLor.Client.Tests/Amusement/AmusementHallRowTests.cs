using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Amusement
{
    public class AmusementHallRowTests
    {
        [Fact]
        public void AHallRowsTapAsksToEnterItsRoom()
        {
            using (WindowServer server = new WindowServer())
            {
                AmusementHall_Control wnd = TestWindows.Show<AmusementHall_Control>(UIFlag.ui_amusementhall, null);
                UnityEngine.Engine.Tick(0.1f);
                server.Next(GameMsgType.MSG_C2S_GetAmuseRoomList);
                NetWriteBuffer list = new NetWriteBuffer();
                list.PutUShort(0);
                list.PutUShort(1);
                list.PutUShort(1);
                list.PutUInt(11);
                list.PutString("Fun");
                list.PutBool(false);
                list.PutByte(0);
                list.PutByte(1);
                list.PutByte(0);
                list.PutByte(8);
                list.PutBool(false);
                list.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetAmuseRoomListRes, list);
                for (int i = 0; i < 5; i++)
                {
                    UnityEngine.Engine.Tick(0.1f);
                }

                wnd.GetComponentInChildren<AmusementHall_RoomItem>().gameObject.SendMessage("OnClick");
                Assert.Equal(11u, server.Next(GameMsgType.MSG_C2S_TryEnterAmuseRoom).GetUInt());
            }
        }
    }
}
