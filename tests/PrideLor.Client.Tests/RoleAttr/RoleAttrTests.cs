using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Title;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.RoleAttr
{
    public class RoleAttrTests
    {
        [Fact]
        public void TheLoginsPlayerInfoGivesTheMainPlayerItsConstellationAndLineAndTheTitlesFollow()
        {
            NetWriteBuffer info = new NetWriteBuffer();
            info.PutUShort(0);
            info.PutUInt(1001);
            info.PutString("Tester");
            info.PutBool(true);
            info.PutByte(0);
            info.PutByte(3);
            info.PutBool(true);
            info.PutInt(1);
            info.PutString("Line1");
            info.PutUInt(5);
            info.PutUShort(0);
            // The blocks of the login's enter message (stubs/GameServer/login.txt), the others zeros.
            NetWriteBuffer body = LogicNet.EnterMessage(("playerInfo", info.ToArray()), ("MallDataMgr", new byte[4]), ("VIP", new byte[18]));

            GameObject go = new GameObject("MainLogic");
            go.AddComponent<MainLogic>();
            try
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_CreateRoleSuc, body);
                Engine.Tick(0.5f);
                PlayerAttr attr = CommonLogicData.MainPlayer.RoleAttr;
                Assert.Equal("Tester", attr.RoleName);
                Assert.Equal(3, attr.Constellation);
                Assert.True(attr.IsCanChangeXingzuo);
                Assert.Equal(1, attr.CurLineID);
                Assert.Equal("Line1", attr.CurLineName);
                Assert.Equal(5u, TitleData.CurrentTitle);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
                MainLogic.DestroyMainPlayerData();
                MallGoodsData.DestroyData();
            }
        }
    }
}
