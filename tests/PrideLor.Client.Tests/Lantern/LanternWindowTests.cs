using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Lantern
{
    public class LanternWindowTests : PlaceholderWindowTestBase
    {
        private static NetWriteBuffer Zone(byte zone, params byte[] stages)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(zone);
            body.PutString("Zone" + zone);
            body.PutString(string.Empty);
            body.PutString(string.Empty);
            body.PutString(string.Empty);
            body.PutInt(0);
            body.PutByte(1);
            body.PutUShort((ushort)stages.Length);
            foreach (byte stage in stages)
            {
                body.PutByte(stage);
                body.PutString("Stage" + stage);
                body.PutBool(false);
                body.PutBool(true);
                body.PutByte(0);
                body.PutFloat(0f);
                body.PutFloat(0f);
                body.PutBool(false);
                body.PutUInt(0);
                body.PutUInt(0);
            }
            return body;
        }

        // The chooser asks for the room's zone, shows it with the room's stage chosen and the
        // arrows to the zones there are, and a stage's info opens as the room's, with the stars
        // the stage was cleared with.
        [Fact]
        public void LanternChooserShowsTheRoomsZoneAndOpensStageInfoAsTheRooms()
        {
            RoomData.ChangeLanternStage(2, 5, 0, 0);
            LanternData.m_InstanceZoneList = new List<LanternInstanceZoneBriefInfo>
            {
                new LanternInstanceZoneBriefInfo() { m_ZoneIndex = 1 },
                new LanternInstanceZoneBriefInfo() { m_ZoneIndex = 2 },
            };
            using (Loopback wire = new Loopback())
            {
                UIMgr.ShowUISync(UIFlag.ui_lantern_multi_choose, null);
                UIWnd chooser = UIMgr.GetUIWnd(UIFlag.ui_lantern_multi_choose);
                Assert.IsType<LanternMultiChooseUI_Control>(chooser);
                LanternZone_StagePageList pages = TestWindows.Part<LanternZone_StagePageList>(chooser, "m_StagePageList");
                typeof(LanternZone_StagePageList).GetField("m_Prefab", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(pages, Placeholder.Make("Page", typeof(LanternZone_StagePageItem), null));
                Engine.Tick(0.1f);
                wire.Next(GameMsgType.MSG_C2S_RequestMainStageList);

                NetWriteBuffer none = new NetWriteBuffer();
                none.PutUShort(0);
                none.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_RequestMainStageListRes, none);
                NetReadBuffer ask = wire.Next(GameMsgType.MSG_C2S_RequestInstanceZoneInfo);
                Assert.True(ask.GetBool());
                Assert.Equal(2, ask.GetByte());

                LogicNet.Deliver(GameMsgType.MSG_S2C_SendInstanceZoneInfo, Zone(2, 4, 5, 6));
                Assert.Equal(5, LanternData.m_ChoosedStage);
                Assert.True(chooser.transform.Find("m_BtnPrevZone").gameObject.activeSelf);
                Assert.False(chooser.transform.Find("m_BtnNextZone").gameObject.activeSelf);

                NetWriteBuffer stage = new NetWriteBuffer();
                stage.PutByte(5);
                stage.PutBool(false);
                stage.PutByte(LanternData.MAX_STAR_GAINED);
                stage.PutShort(0);
                stage.PutByte(1);
                stage.PutUShort(1);
                stage.PutString("Song");
                stage.PutByte(0);
                stage.PutByte(1);
                stage.PutUShort(0);
                stage.PutUInt(0);
                for (int i = 0; i < 5; i++)
                {
                    stage.PutUShort(0);
                }
                LogicNet.Deliver(GameMsgType.MSG_S2C_SendZoneStageInfo, stage);
                UIWnd info = UIMgr.GetUIWnd(UIFlag.ui_lantern_stage_info);
                Assert.True(UIMgr.IsUIShowing(UIFlag.ui_lantern_stage_info));
                for (int i = 0; i < LanternData.MAX_STAR_GAINED; i++)
                {
                    Assert.True(info.transform.Find("m_StageInfo/m_Stars[" + i + "]").gameObject.activeSelf);
                }
                Assert.Equal(UIFlag.ui_lantern_multi_choose, typeof(LanternStageInfoCtrl).GetField("m_BelongTo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(info));
            }
            LanternData.ClearLanternData();
            RoomData.ChangeLanternStage(0, 0, 0, 0);
        }
    }
}
