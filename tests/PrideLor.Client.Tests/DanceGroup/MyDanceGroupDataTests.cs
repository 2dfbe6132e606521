/*
 * Drives the dance group shop window through a faked server exchange and checks that the player's
 * own contribution, re-sent as member updates, shows and hides a shop row's tag sprite. The test
 * sets up a main player, opens the shop, answers the shop's info request, and then replays member
 * updates through Contribution. The finally block undoes every piece of static state the test
 * touched: the main player, the group info and the shop data. Later tests therefore start clean.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.DanceGroup
{
    public class MyDanceGroupDataTests : WindowTestBase
    {
        // With the dance group shop open, the player's own contribution changing (the member's
        // update from the server) turns the exchange of a row that asks for 10 on and off.
        [Fact]
        public void AContributionChangeWhileTheShopIsOpenTurnsARowsExchangeOnAndOff()
        {
            // The shop window is only opened after CommonLogicData.MainPlayer is set. The player's
            // role id 1001 is the same id that Contribution's member updates carry.
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr { RoleID = 1001, Pt = 1000 };
            player.RoleItem = new PlayerItem();
            CommonLogicData.MainPlayer = player;
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_dancegroupshop, UIFlag.ui_mall, null, UIFlag.ui_mall);
                // The opened shop must already have asked for its info before the reply below is
                // delivered.
                Request(GameMsgType.MSG_C2S_DanceGroupShopGetInfo);
                Frame();
                Reply(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, b => b.PutByte(0), b => b.PutUShort(1),
                    b => b.PutUInt(1), b => b.PutUInt(6331), b => b.PutUShort(1), b => b.PutInt(0), b => b.PutUShort(0), b => b.PutBool(false),
                    b => b.PutByte(0), b => b.PutUInt(100), b => b.PutUInt(10), LogicNet.Zeros(17));
                Frame();
                UIWnd shop = UIMgr.GetUIWnd(UIFlag.ui_dancegroupshop);
                // The tag is found by name on the single exchange row. The test then expects it
                // hidden at the start, shown after a contribution of 20 and hidden again at 5.
                GameObject tag = shop.GetComponentInChildren<DanceGroup_ShopExchangeItem>().transform.Find("m_SpriteTag").gameObject;
                Assert.False(tag.activeSelf);
                Contribution(20);
                Assert.True(tag.activeSelf);
                Contribution(5);
                Assert.False(tag.activeSelf);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                Object.DestroyImmediate(player.gameObject);
                // Group info and shop data are static, so they are cleared here or they would
                // carry into other tests.
                MyDanceGroupData.RemoveGroupInfo();
                DanceGroupShopData.ClearData();
            }
        }

        /// <summary>
        /// Sends a member update for role 1001 that writes the given contribution into two
        /// consecutive fields; every other field is fixed.
        /// </summary>
        private static void Contribution(uint contribution)
        {
            Reply(GameMsgType.MSG_S2C_UpdateDanceGroupMember, b => b.PutByte(0), b => b.PutUInt(1001), b => b.PutString("Tester"),
                b => b.PutByte(1), b => b.PutUShort(1), b => b.PutByte(0), b => b.PutUInt(contribution), b => b.PutUInt(contribution),
                b => b.PutUInt(0), b => b.PutBool(false), b => b.PutUShort(0), b => b.PutByte(0));
        }
    }
}
