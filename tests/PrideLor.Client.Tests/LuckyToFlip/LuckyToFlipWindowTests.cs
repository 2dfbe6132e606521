/*
 * Opens the real ui_luckytoflip prefab with the main player able to afford a flip. It checks that
 * tapping a card sends a flip request for that card. It also checks that flip results delivered
 * for one card, and then for several, put each reward's item name on the matching card slot. Card
 * writes one card entry of a result, and Reward reads back a slot's name label.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LuckyToFlip;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.LuckyToFlip;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.LuckyToFlip
{
    public class LuckyToFlipWindowTests : PlaceholderWindowTestBase
    {
        /// <summary>
        /// Each entry is the card index, the item id, then fixed fields with the money type set to
        /// Item, in the order the result reader takes them.
        /// </summary>
        private static void Card(NetWriteBuffer body, byte card, uint item)
        {
            body.PutByte(card);
            body.PutUInt(item);
            body.PutUShort(1);
            body.PutInt(0);
            body.PutByte((byte)Money_Type.Item);
            body.PutUInt(0);
            body.PutByte(0);
            body.PutUShort(0);
        }

        private static string Reward(Transform cards, int card)
        {
            // Slots are found by index in the name m_Items[n], so the card indexes in a result map
            // directly to slots.
            return cards.Find("m_Items[" + card + "]/m_NameLabel").GetComponent<UILabel>().text;
        }

        // A card's tap asks to flip that card and shows its reward; the flip-all's answer shows
        // the reward of each card it turns.
        [Fact]
        public void ACardsTapFlipsItAndTheFlipAllShowsEachCardsReward()
        {
            string unused = CommonValueListener.RegistListener;
            // Registers names for the reward items, so the slots show "Fan" and "Hat".
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 6101, m_strName = "Fan" });
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 6102, m_strName = "Hat" });
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            player.RoleItem.RefreshItem(0, 0, new CItemBase { m_ItemInfo = new CItemInfo { m_nType = 7 }, m_nCount = 2 });
            CommonLogicData.MainPlayer = player;
            LuckyToFlipData.ClearData();
            // A single price of one type-7 item, against the two held, lets every flip in the test
            // go through.
            LuckyToFlipData.FlipCardConfig = new List<FlipCardPriceInfo> { new FlipCardPriceInfo { m_TypeId = 7, m_Num = 1 } };
            try
            {
                using (Loopback wire = new Loopback())
                {
                    GameObject wnd = (GameObject)Object.Instantiate(Resources.Load("UI/ui_luckytoflip"));
                    wnd.SetActive(true);
                    // One tick lets the freshly activated window start before it is tapped.
                    Engine.Tick(0.03f);
                    Transform cards = wnd.transform.Find("m_FlipCardFSMCtrl");
                    cards.gameObject.SendMessage("OnClickCard", 2);
                    NetReadBuffer flip = wire.Next(GameMsgType.MSG_C2S_FlipCard);
                    // The request starts with the tapped card's index and then a 0 byte.
                    Assert.Equal(2, flip.GetByte());
                    Assert.Equal(0, flip.GetByte());

                    // The header's count of 1 must match the single Card entry that follows.
                    NetWriteBuffer one = LogicNet.Body(b => b.PutByte(0), b => b.PutByte(2), b => b.PutUShort(1));
                    Card(one, 2, 6101);
                    LogicNet.Deliver(GameMsgType.MSG_S2C_FlipCard, one);
                    Assert.Equal("Fan", Reward(cards, 2));

                    // The count of 2 matches the two entries, so one result fills both slots 0 and
                    // 1.
                    NetWriteBuffer all = LogicNet.Body(b => b.PutByte(0), b => b.PutByte(9), b => b.PutUShort(2));
                    Card(all, 0, 6102);
                    Card(all, 1, 6101);
                    LogicNet.Deliver(GameMsgType.MSG_S2C_FlipCard, all);
                    Assert.Equal("Hat", Reward(cards, 0));
                    Assert.Equal("Fan", Reward(cards, 1));
                    Object.DestroyImmediate(wnd);
                }
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                // The player object is destroyed, and the static reference cleared, even when an
                // assert fails.
                Object.DestroyImmediate(player.gameObject);
            }
        }
    }
}
