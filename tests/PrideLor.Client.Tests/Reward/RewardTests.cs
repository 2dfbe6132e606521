/*
 * Shows the reward window with a level-up parameter that carries text parts, an item, money and a
 * reward box. It checks the title, the joined content and the row count, and that OK calls the
 * caller's hide callback once and closes the window.
 */
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Reward
{
    public class RewardTests
    {
        [Fact]
        public void EveryItemAndMoneyIsListedAndHidingCallsTheCallersCallback()
        {
            using (WindowServer server = new WindowServer())
            {
                // The list's row prefab, as the window's prefab holds it.
                GameObject prefab = Resources.Load("UI/ui_reward") as GameObject;
                GameObject row = Placeholder.Make("m_Preb", typeof(GlobUI_GoodsItem), null);
                Engine.MakePrefab(row);
                // The field is looked up on VisitorRewardList and set on the RewardUI_RewardList
                // component of the loaded prefab, before the window is shown.
                typeof(VisitorRewardList).GetField("m_Preb", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(prefab.transform.Find("m_RewardList").GetComponent<RewardUI_RewardList>(), row);

                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.LevelUp;
                param.m_str = "5";
                // The content is m_str followed by each reserved string, each on its own line:
                // "5", "first" and "second".
                param.m_ReservedData = new string[] { "first", "second" };
                param.SetReward(new System.Collections.Generic.List<RewardItemElem> { new RewardItemElem() });
                param.AddMoney(Money_Type.GoldCoin, 300);
                RewardItem box = new RewardItem();
                box.m_ListRewardItems.Add(new RewardItemElem());
                box.m_nBindMoney = 20;
                // Four entries go in: the item, 300 gold coins, the box's item and the box's 20
                // bound money. The grid is then checked for four rows.
                param.AddRewardItem(box);
                int hidden = 0;
                param.m_OnHideReward = () => hidden++;

                RewardUI_Control wnd = TestWindows.Show<RewardUI_Control>(UIFlag.ui_reward, param);
                Assert.Equal("Reward_LevelUp", TestWindows.Part<UILabel>(wnd, "m_Title").text);
                Assert.Equal("5\nfirst\nsecond", TestWindows.Part<UILabel>(wnd, "m_Content").text);
                Transform grid = wnd.transform.Find("m_RewardList/m_RewardsGrid");
                Assert.Equal(4, grid.GetComponentsInChildren<GlobUI_GoodsItem>().Length);

                wnd.gameObject.SendMessage("OnClickOK");
                Assert.Equal(1, hidden);
                Assert.False(UIMgr.IsUIShowing(UIFlag.ui_reward));
            }
        }
    }
}
