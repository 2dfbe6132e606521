using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.StarShow
{
    /// <summary>
    /// The star show's previews on the shipped tables: the bracelet 10011 is a shining jewelry
    /// (shiningjewelry.bytes) whose action is jewelry_shine.
    /// </summary>
    public class StarShowPreviewWindowTests : WindowTestBase
    {
        private const string Fans = "m_PrefabPraiseFlowerCtrl/m_Parent/StarShowPraiseFlowerCtrl(Clone)/";

        /// <summary>The tables loaded, the dress 10001 and the bracelet 10011, and the player.</summary>
        public static void LoadTablesAndClothes()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 10001, m_strName = "Dress", m_anType = new byte[] { 1, 1, (byte)ItemCloth_Type.ItemCloth_Type_Body } });
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 10011, m_strName = "Bracelet", m_anType = new byte[] { 1, 1, (byte)ItemCloth_Type.ItemCloth_Type_Wrist } });
            CommonLogicData.MainPlayer = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
        }

        /// <summary>The value of a private field.</summary>
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>The clip that a preview's world style plays next.</summary>
        public static string NextClip(PlayerBase player)
        {
            return Field<string>(player.RoleStyle, "m_aniName");
        }

        private static void Ticks(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// Another star's card (2001, as the host's lines), switched to her star show board: in the
        /// dress and the bracelet, with the fans' action Wave; a like costs a rose 40001, five likes
        /// a day, a flower 300 gold.
        /// </summary>
        private void OpenStarsCard()
        {
            Reply(GameMsgType.MSG_S2C_StarShow_SyncStaticData, b => b.PutUInt(0), b => b.PutUInt(40001), LogicNet.Zeros(6), b => b.PutUShort(5),
                b => b.PutUShort(0), b => b.PutShort(1), b => b.PutShort(300), LogicNet.Zeros(15));
            // A player of level 10 with no couple, no group and no items (as the host's line).
            Reply(GameMsgType.MSG_S2C_GetRoleInfo, b => b.PutUInt(2001), b => b.PutString("Stranger"), b => b.PutByte(1), b => b.PutByte(0),
                b => b.PutUShort(10), b => b.PutUInt(0), b => b.PutString(""), b => b.PutByte(3), b => b.PutString(""), LogicNet.Zeros(10),
                b => b.PutInt(1), b => b.PutString("Line1"), b => b.PutUShort(0), b => b.PutByte(0), b => b.PutUInt(0), b => b.PutString(""),
                b => b.PutUInt(0), b => b.PutString(""), LogicNet.Zeros(59));
            Request(GameMsgType.MSG_C2S_GetPhotoInfoReq);
            Ticks(10);
            Tap(UIFlag.ui_infocard, "", "OnClickSwitchBtn");
            Assert.Equal(2001u, Request(GameMsgType.MSG_C2S_StarShow_GetRoleSignUpInfo).GetUInt());
            Reply(GameMsgType.MSG_S2C_StarShow_GetRoleSignUpInfoRes, b => b.PutUInt(2001), b => b.PutString("Star"), b => b.PutByte(1), b => b.PutBool(true),
                b => b.PutUShort(2), b => b.PutByte(2), b => b.PutUInt(10001), b => b.PutByte(11), b => b.PutUInt(10011),
                b => b.PutUShort(1), b => b.PutByte(1), b => b.PutByte(0), b => b.PutString(""));
            Ticks(10);
        }

        // The info card's star show board dresses the idol in her show clothes, whose bracelet's
        // action joins her stand actions, and loads the fans' action she uses.
        [Fact]
        public void TheInfoCardsStarShowPreviewWearsTheJewelryWithItsAction()
        {
            LoadTablesAndClothes();
            try
            {
                OpenStarsCard();
                InfocardUI_Control card = (InfocardUI_Control)UIMgr.GetUIWnd(UIFlag.ui_infocard);
                PlayerBase idol = Field<PlayerBase>(card, "mStarShowPlayer");
                Assert.Equal(new List<string> { "jewelry_shine" }, Field<List<string>>(idol.RoleStyle, "mStandAniList"));
                StarShowPraiseFlowerCtrl fans = Field<StarShowPraiseFlowerCtrl>(card, "m_StarShowPraiseFlowerCtrl");
                List<CStarShowActionInfo> praise = Field<Dictionary<EStarShowInteractionType, List<CStarShowActionInfo>>>(fans, "mAniNameDic")[EStarShowInteractionType.Praised];
                Assert.Equal("Wave", Assert.Single(praise).ActionName);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
            }
        }

        // On the card, the fans' flowers list their amounts; one given asks for the support once
        // the box is answered, and the answer is shown.
        [Fact]
        public void TheInfoCardsFlowersGiveAnAmountAndShowTheAnswer()
        {
            LoadTablesAndClothes();
            List<string> toasts = new List<string>();
            Callback<object> toast = info => toasts.Add(((ToastTipInfo)info).m_Tips);
            Messenger<object>.AddListener("TOASTTIPS_SHOW", toast);
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            StarShowSignInfoData.State = StarShowState.SigningUp;
            try
            {
                CommonLogicData.MainPlayer.RoleAttr.Money = 2000;
                OpenStarsCard();
                Assert.Equal("送花x5", Part<UILabel>(UIFlag.ui_infocard, Fans + "mFlowerInfo/mSinglePraiseList[1]/mPraiseCountLabel").text);
                Tap(UIFlag.ui_infocard, Fans + "mFlowerInfo", "OnClickItemSelf");
                Tap(UIFlag.ui_infocard, Fans + "mFlowerInfo/mSinglePraiseList[1]", "OnClickItemSelf");
                tipsBox.SendMessage("OnClickYes");
                NetReadBuffer support = Request(GameMsgType.MSG_C2S_StarShow_Support);
                Assert.Equal((byte)EStarShowSupportType.Flower, support.GetByte());
                Assert.Equal(2001u, support.GetUInt());
                Assert.Equal(5, support.GetShort());
                Reply(GameMsgType.MSG_S2C_StarShow_SupportRes, b => b.PutByte(0), b => b.PutBool(false), b => b.PutByte(0), b => b.PutByte(1),
                    b => b.PutUInt(2001), b => b.PutInt(5), b => b.PutInt(0));
                Assert.Equal("StarShowPraiseOrFlowerResult_Txt_0_Flower  5 0", Assert.Single(toasts));
            }
            finally
            {
                StarShowSignInfoData.State = StarShowState.None;
                Object.DestroyImmediate(tipsBox);
                Messenger<object>.RemoveListener("TOASTTIPS_SHOW", toast);
                CommonLogicData.MainPlayer = null;
            }
        }

        // A like given for a rose is answered: the idol plays her like action (its clip is art,
        // missing here) on her body's animation, and the answer is shown.
        [Fact]
        public void TheInfoCardsLikeShowsItsAnswer()
        {
            LoadTablesAndClothes();
            List<string> toasts = new List<string>();
            Callback<object> toast = info => toasts.Add(((ToastTipInfo)info).m_Tips);
            Messenger<object>.AddListener("TOASTTIPS_SHOW", toast);
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            try
            {
                CItemInfo rose = new CItemInfo { m_nType = 40001, m_strName = "Rose", m_anType = new byte[] { 2, 10, 0 } };
                StaticData.ItemDataMgr.AddItemInfo(rose);
                CommonLogicData.MainPlayer.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_Expandable, 1, CItemBase.CreateItem(rose));
                OpenStarsCard();
                Tap(UIFlag.ui_infocard, Fans + "mPraiseInfo", "OnClickItemSelf");
                Tap(UIFlag.ui_infocard, Fans + "mPraiseInfo/mSinglePraiseList[0]", "OnClickItemSelf");
                tipsBox.SendMessage("OnClickYes");
                Assert.Equal((byte)EStarShowSupportType.Praise, Request(GameMsgType.MSG_C2S_StarShow_Support).GetByte());
                Reply(GameMsgType.MSG_S2C_StarShow_SupportRes, b => b.PutByte(0), b => b.PutBool(false), b => b.PutByte(0), b => b.PutByte(0),
                    b => b.PutUInt(2001), b => b.PutInt(1), b => b.PutInt(0));
                Assert.Equal("StarShowPraiseOrFlowerResult_Txt_0_Praise  1 0", Assert.Single(toasts));
            }
            finally
            {
                Object.DestroyImmediate(tipsBox);
                Messenger<object>.RemoveListener("TOASTTIPS_SHOW", toast);
                CommonLogicData.MainPlayer = null;
            }
        }

        // A like amount above the likes left today (five) is refused: its button is off.
        [Fact]
        public void TheInfoCardsLikesRefuseAnAmountAboveTheLikesLeft()
        {
            LoadTablesAndClothes();
            try
            {
                OpenStarsCard();
                Assert.True(Part<UIImageButton>(UIFlag.ui_infocard, Fans + "mPraiseInfo/mSinglePraiseList[1]/mSelfImageButton").isEnabled);
                Assert.Equal("赞x10", Part<UILabel>(UIFlag.ui_infocard, Fans + "mPraiseInfo/mSinglePraiseList[2]/mPraiseCountLabel").text);
                Assert.False(Part<UIImageButton>(UIFlag.ui_infocard, Fans + "mPraiseInfo/mSinglePraiseList[2]/mSelfImageButton").isEnabled);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
            }
        }

        // A star show mall good's tap dresses the preview in it, and a shining jewelry plays its
        // action.
        [Fact]
        public void TheStarShowMallsPreviewPlaysTheJewelrysAction()
        {
            LoadTablesAndClothes();
            try
            {
                Reply(GameMsgType.MSG_S2C_StarShow_SyncShopData, b => b.PutUInt(0), b => b.PutUShort(1), b => b.PutUInt(1), b => b.PutUInt(10011),
                    b => b.PutUShort(1), b => b.PutInt(-1), b => b.PutUShort(0), b => b.PutBool(false), b => b.PutInt(100), b => b.PutUInt(0));
                UIMgr.ShowUISync(UIFlag.ui_starshow_mall, UIFlag.ui_starshow);
                Ticks(10);
                StarShowMallCtrl mall = (StarShowMallCtrl)UIMgr.GetUIWnd(UIFlag.ui_starshow_mall);
                mall.GetComponentInChildren<StarShowMallItem>().SendMessage("OnClick");
                Ticks(10);
                Assert.Equal("jewelry_shine", NextClip(Field<PlayerBase>(mall, "m_Player")));
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
            }
        }
    }
}
