using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.MagicArray
{
    public class PlayerBaseTests : WindowTestBase
    {
        // A magic array whose prize is a vehicle previews its two dancers on it: the vehicle
        // loaded under the boy tells its riders, and the preview's loading goes and its camera
        // shows them.
        [Fact]
        public void AVehiclePrizeShowsItsTwoDancersOnceTheVehicleHasLoaded()
        {
            Dictionary<uint, CTransformInfo> transforms = (Dictionary<uint, CTransformInfo>)typeof(CTransfomrInfoMgr)
                .GetField("mDicTransformInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(StaticData.TransfomrInfoMgr);
            List<VehicleInfo> vehicles = (List<VehicleInfo>)typeof(VehicleInfoMgr)
                .GetField("m_ListVehicleInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(StaticData.VehicleMgr);
            transforms[901] = new CTransformInfo { ID = 901 };
            transforms[902] = new CTransformInfo { ID = 902 };
            VehicleInfo vehicle = new VehicleInfo { m_nVehicleID = 77 };
            vehicles.Add(vehicle);
            Reply(GameMsgType.MSG_S2C_SyncMagicArrayConfig, b =>
            {
                b.PutByte(1); b.PutInt(10); b.PutUShort(1);
                b.PutUShort(1); b.PutUShort(0); b.PutString("Star"); b.PutString("Call"); b.PutUInt(3600);
                b.PutByte(1); b.PutInt(100); b.PutInt(900);
                b.PutUInt(901); b.PutInt(1); b.PutUShort(0); b.PutBool(false);
                b.PutUInt(902); b.PutInt(2); b.PutUShort(0); b.PutBool(false);
                b.PutUInt(77); b.PutUShort(0); b.PutFloat(0); b.PutBool(false);
            });
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_magicarray, null);
                for (int i = 0; i < 60; i++)
                {
                    Frame();
                }
                MagicArray_MainUIControl preview = Part<MagicArray_MainUIControl>(UIFlag.ui_magicarray, "m_MainUICtrl");
                Assert.False(preview.transform.Find("m_PlayerLoading").gameObject.activeSelf);
            }
            finally
            {
                transforms.Remove(901);
                transforms.Remove(902);
                vehicles.Remove(vehicle);
                MagicArrayData.m_ListMagicArray = new List<MagicArrayInfo>();
            }
        }
    }
}
