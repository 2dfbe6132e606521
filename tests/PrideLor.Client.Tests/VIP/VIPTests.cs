/*
 * Delivers a VIP info update through the handler that VIPLogic registers on an observer, and
 * checks that the new level reaches both the shared VIPData and the main player's attributes. The
 * shared VIPInfo is saved first and put back after its assert.
 */
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.VIP
{
    public class VIPTests
    {
        [Fact]
        public void VipInfoUpdateReachesTheMainPlayer()
        {
            NetMsgObserver observer = new NetMsgObserver();
            VIPLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            var before = VIPData.Instance.VIPInfo;
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr();
            CommonLogicData.MainPlayer = player;
            // Fields are written in the order the handler reads them; only the leading ushort 3 is
            // checked, as the level.
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(3);
            body.PutInt(0);
            body.PutBool(true);
            body.PutUInt(0);
            body.PutBool(false);
            LogicNet.Deliver(GameMsgType.MSG_S2C_UpdateVIPInfo, body);
            // The main player and the observer are cleared before the asserts run.
            CommonLogicData.MainPlayer = null;
            observer.Disable();
            Assert.Equal(3, VIPData.Instance.VIPInfo.m_nLevel);
            VIPData.Instance.VIPInfo = before;
            Assert.True(player.RoleAttr.IsVIP);
            Assert.Equal(3, player.RoleAttr.VIPLevel);
        }
    }
}
