using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// A role's attributes as the server gives them: who it is, its look, money, level, VIP state,
    /// line, place in the scene and vehicle.
    /// </summary>
    public class PlayerAttr
    {
        public uint RoleID;
        public string RoleName = string.Empty;
        public bool IsBoy;
        public bool DanceSexIsBoy;
        public byte SkinColor;
        public ushort TransformID;
        public string Signature = string.Empty;
        public byte Constellation;
        public bool IsCanChangeXingzuo;
        public uint RoleCreateTime;

        public ushort Level;
        public uint Exp;
        public uint Pt;
        public uint PtTotal;
        public uint Money;
        public uint Change;
        public uint PtBind;
        public uint FashionValue;
        public byte BadgeGridNum;
        public ushort FunUnLockID;
        public bool HasFirstReCharge;

        public bool IsVIP;
        public ushort VIPLevel;

        public int CurLineID;
        public string CurLineName = string.Empty;
        public bool EnableAudition;

        public Vector3 RolePosition;
        public float RoleOrient;
        public uint VehicleID;
        public int VehiclePos;

        private List<GuideType> m_FinishedGuides = new List<GuideType>();

        public bool HasFinishGuide(GuideType guide)
        {
            return m_FinishedGuides.Contains(guide);
        }
    
        /// <summary>
        /// The experience the level needs, from the experience table.
        /// </summary>
        public uint GetTotalExpByLev(ushort level)
        {
            return PrideLor.Client.Data.StaticData.ExpDataMgr.GetTotalExpByLevel(level);
        }

        /// <summary>
        /// The tips key that names a constellation ("Constellation0" for the first).
        /// </summary>
        public string GetConstellationByID(byte constellation)
        {
            return "Constellation" + constellation;
        }
}
}
