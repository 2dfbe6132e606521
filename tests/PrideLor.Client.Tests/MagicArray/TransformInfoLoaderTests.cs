using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.MagicArray
{
    public class TransformInfoLoaderTests : WindowTestBase
    {
        // The transform and vehicle tables ship with the required tables, so a magic array's vehicle
        // prize naming their rows (1 the boy, 2 the girl, the vehicle 1) makes both dancers, the boy
        // on the vehicle; the vehicle loaded under him tells its riders, and the preview's loading
        // goes and its camera shows them.
        [Fact]
        public void AVehiclePrizeMadeFromTheShippedRowsShowsItsTwoDancersOnIt()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            Reply(GameMsgType.MSG_S2C_SyncMagicArrayConfig, b =>
            {
                b.PutByte(1); b.PutInt(10); b.PutUShort(1);
                b.PutUShort(1); b.PutUShort(0); b.PutString("Star"); b.PutString("Call"); b.PutUInt(3600);
                b.PutByte(1); b.PutInt(100); b.PutInt(900);
                b.PutUInt(1); b.PutInt(1); b.PutUShort(0); b.PutBool(false);
                b.PutUInt(2); b.PutInt(2); b.PutUShort(0); b.PutBool(false);
                b.PutUInt(1); b.PutUShort(0); b.PutFloat(0); b.PutBool(false);
            });
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_magicarray, null);
                for (int i = 0; i < 60; i++)
                {
                    Frame();
                }
                MagicArray_MainUIControl preview = Part<MagicArray_MainUIControl>(UIFlag.ui_magicarray, "m_MainUICtrl");
                PlayerBase boy = (PlayerBase)typeof(MagicArray_MainUIControl).GetField("m_PlayerMale", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(preview);
                Assert.NotNull(typeof(MagicArray_MainUIControl).GetField("m_PlayerFemale", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(preview));
                Assert.Equal(1u, boy.RoleAttr.VehicleID);
                Assert.False(preview.transform.Find("m_PlayerLoading").gameObject.activeSelf);
            }
            finally
            {
                MagicArrayData.m_ListMagicArray = new List<MagicArrayInfo>();
            }
        }
    }
}
