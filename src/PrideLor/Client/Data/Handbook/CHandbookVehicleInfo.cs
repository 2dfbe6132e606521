using UnityEngine;

namespace PrideLor.Client.Data.Handbook
{
    /// <summary>
    /// One vehicle of the handbook: its item, name and where it is got, and the camera position
    /// its full-screen show starts from when the table gives one.
    /// </summary>
    public class CHandbookVehicleInfo
    {
        public uint ItemID;
        public string VehicleName = string.Empty;
        public string WayOfGain = string.Empty;
        public bool IsCameraPosInit;
        public Vector3 CameraInitPos;
    }
}
