/*
 * Checks the preview in the cloth decompose window. The star show test helpers load the shipped
 * tables and clothes, and bracelet 10011 is placed in the bag so it is listed under a wrist
 * config. Tapping its row is expected to make the preview's player play the jewelry shine clip.
 * The decompose logic is registered on its own observer for the config result; the observer, main
 * player and decompose data are reset in finally.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.StarShow;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.ClothDecompose
{
    public class ExchangeMallPreviewWindowTests : PlaceholderWindowTestBase
    {
        // A bag row's tap in the decompose tab dresses the window's preview in the cloth, and the
        // shipped table's shining bracelet 10011 plays its action there.
        [Fact]
        public void ARowsTapPreviewsTheShiningJewelryWithItsAction()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ClothDecomposeLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            ClothDecomposeData.ClearData();
            StarShowPreviewWindowTests.LoadTablesAndClothes();
            // The main player and item 10011 used here come from LoadTablesAndClothes.
            CItemBase bracelet = CItemBase.CreateItem(StaticData.ItemDataMgr.GetByID(10011));
            bracelet.m_nMatune = -1;
            CommonLogicData.MainPlayer.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_ClothCapsule, 1, bracelet);
            try
            {
                using (WindowServer server = new WindowServer())
                {
                    UIMgr.ShowUISync(UIFlag.ui_clothdecompose, UIFlag.ui_itembag, null, UIFlag.ui_itembag);
                    server.Next(GameMsgType.MSG_C2S_GetClothDecomposeInfo);
                    Engine.Tick(0.03f);
                    // The config names the wrist part, so the bracelet gets a row.
                    LogicNet.Deliver(GameMsgType.MSG_S2C_GetClothDecomposeInfoResult, LogicNet.Body(b => b.PutUShort(1), b => b.PutInt(0),
                        b => b.PutInt((int)ItemCloth_Type.ItemCloth_Type_Wrist), b => b.PutUShort(0), b => b.PutUShort(0)));
                    UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_clothdecompose);
                    Engine.Tick(0.03f);
                    wnd.GetComponentInChildren<UIClothDecomposeItem>().SendMessage("OnClick");
                    // Ten ticks give the preview time to dress its player and start the clip
                    // before it is read.
                    for (int i = 0; i < 10; i++)
                    {
                        Engine.Tick(0.03f);
                    }
                    ExchangeMallPreview preview = TestWindows.Part<ExchangeMallPreview>(wnd, "m_MallPreview");
                    // The preview's player is private, so the helper reads it by field name before
                    // taking its next clip.
                    Assert.Equal("jewelry_shine", StarShowPreviewWindowTests.NextClip(StarShowPreviewWindowTests.Field<PlayerBase>(preview, "m_Player")));
                }
            }
            finally
            {
                observer.Disable();
                CommonLogicData.MainPlayer = null;
                ClothDecomposeData.ClearData();
            }
        }
    }
}
