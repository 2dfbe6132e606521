/*
 * Drives the photo upload window's head border panel with the shipped table loaded. An init reply
 * lists borders 1 and 2, and the panel's rows are checked for their names. Clicking the second row
 * is expected to send a checked request and then a change request, both for id 2. A success reply
 * then makes 2 the worn border.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.HeadBorder;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.HeadBorder
{
    public class HeadBorderWindowTests : WindowTestBase
    {
        // The photo window's head border panel lists the shipped table's two borders under its
        // tab; the one chosen is asked for, and once the server agrees it is the one worn.
        [Fact]
        public void TheBorderPanelListsTheTablesBordersAndTheOneChosenIsWornOnceAgreed()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
            CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr { RoleID = 1001 };
            try
            {
                // After a leading 0 come two entries, id 1 and id 2, each with -1 and a bool. The
                // reply holds no names, so the Silver and Gold labels come from the loaded table.
                Reply(GameMsgType.MSG_S2C_HeadBorder_InitDataRes, b => b.PutUShort(0), b => b.PutUShort(2),
                    b => { b.PutUShort(1); b.PutInt(-1); b.PutBool(true); }, b => { b.PutUShort(2); b.PutInt(-1); b.PutBool(false); });
                UIMgr.ShowUISync(UIFlag.ui_photoupload, UIFlag.ui_world, UIFlag.ui_world);
                Frame();
                Tap(UIFlag.ui_photoupload, "", "OnClickHeadBorderBtn");
                Frame();
                List<string> names = new List<string>();
                UIHeadBorder_Item[] rows = Part<Transform>(UIFlag.ui_photoupload, "mPhotoBoxCtrl/mDragGrid_PhotoBox").GetComponentsInChildren<UIHeadBorder_Item>();
                foreach (UIHeadBorder_Item row in rows)
                {
                    names.Add(row.transform.Find("mLblName").GetComponent<UILabel>().text);
                }
                Assert.Equal(new[] { "Silver", "Gold" }, names);

                rows[1].SendMessage("OnClickItem");
                // The click sends Checked and then Change, both carrying 2; the worn border
                // changes only after the reply below.
                Assert.Equal(2, Request(GameMsgType.MSG_C2S_HeadBorder_Checked).GetUShort());
                Assert.Equal(2, Request(GameMsgType.MSG_C2S_HeadBoder_Change).GetUShort());
                Reply(GameMsgType.MSG_S2C_HeadBoder_Change, b => b.PutByte(0));
                Assert.Equal(2, HeadBorderData.CurrentPhotoBoxID);
            }
            finally
            {
                // Static border data and the main player are reset so later tests start without
                // them.
                HeadBorderData.ClearData();
                Object.DestroyImmediate(CommonLogicData.MainPlayer.gameObject);
                CommonLogicData.MainPlayer = null;
            }
        }
    }
}
