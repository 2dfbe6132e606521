/*
 * Drives the player buff window through a full round trip against scripted server traffic.
 * Resources are loaded and a placeholder tips box is put in the scene. The window is opened and
 * answered with two buffs, and the rows built from the reply are checked. The second row's remove
 * is then pressed and confirmed, and the gene id is read from the request that follows.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.PlayerBuff
{
    public class PlayerBuffWindowTests : WindowTestBase
    {
        // The buff window from its prefab lists the server's two experience buffs, each a row
        // made from its item prefab, under their tab's title; a removable one's remove, confirmed,
        // asks the server to remove its gene.
        [Fact]
        public void TheBuffWindowListsBothBuffsAndARemoveReachesTheServer()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_playerbuff, null);
                // One frame lets the window send its buff request before Request looks for it.
                Frame();
                Request(GameMsgType.MSG_C2S_GetAllBuff);
                // The count of 2 is followed by one writer per buff, each written in the same
                // field order. The second buff is item 30001 with gene 1, 50 percent and a
                // removable flag of true.
                Reply(GameMsgType.MSG_S2C_GetAllBuff, b => b.PutUShort(2), b => { b.PutUShort(3); b.PutByte(2); b.PutUInt(0); b.PutUShort(0); b.PutInt(10); b.PutInt(-1); b.PutBool(false); },
                    b => { b.PutUShort(3); b.PutByte(1); b.PutUInt(30001); b.PutUShort(1); b.PutInt(50); b.PutInt(3600); b.PutBool(true); });
                PlayerBuffUI_Item[] rows = Part<Transform>(UIFlag.ui_playerbuff, "m_ItemParent").GetComponentsInChildren<PlayerBuffUI_Item>();
                Assert.Equal(2, rows.Length);
                // rows[1] is the second buff sent, so its percent label shows 50%.
                Assert.Equal("50%", rows[1].transform.Find("m_LabelExpPercent").GetComponent<UILabel>().text);
                Assert.Contains(Object.FindObjectsOfType(typeof(UILabel)), label => ((UILabel)label).text == "Experience");

                rows[1].SendMessage("OnClickUnApplyTransform");
                tipsBox.SendMessage("OnClickYes");
                // The ushort read back is 1, the gene id sent with the second buff.
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_UnApplyBuff).GetUShort());
            }
            finally
            {
                // The tips box is destroyed here so it is not left in the scene for later tests.
                Object.DestroyImmediate(tipsBox);
            }
        }
    }
}
