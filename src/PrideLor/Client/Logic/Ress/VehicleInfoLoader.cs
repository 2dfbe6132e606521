using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the vehicle table into StaticData.VehicleMgr, in the layout
    /// VehicleInfoMgr.LoadVehicleDataInfo reads: a ushort count, then per vehicle its id, item type,
    /// kind, riders and speed, its name, model and animations, and its collision kind.
    /// </summary>
    public class VehicleInfoLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            XQFileStream xqFileStream = new XQFileStream();
            xqFileStream.Open(bytes);
            if (!StaticData.VehicleMgr.LoadVehicleDataInfo(xqFileStream))
            {
                Debug.LogError("VehicleInfoLoader load data failed!");
            }
        }
    }
}
