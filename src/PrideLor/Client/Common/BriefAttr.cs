using System.Collections.Generic;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The short form of a role that is enough to build its avatar: who it is, its look, its dance
    /// group, VIP state, vehicle and medals.
    /// </summary>
    public class BriefAttr
    {
        public uint m_nRoleID;
        public string m_strRoleName = string.Empty;
        public bool m_bIsBoy;
        public byte m_nSkinColor;
        public uint m_nSkinCandyColor;
        public ushort m_nTransformId;

        public string m_strDanceGroup = string.Empty;
        public byte m_nDanceGroupPos;
        public byte m_nBadgeId;
        public byte m_nEffectId;

        public bool m_bIsVIP;
        public ushort m_nVIPLevel;

        public uint m_nVehicleID;
        public int m_nVehiclePos;
        public uint m_nTitleId;

        public Dictionary<byte, string> m_dicMedals = new Dictionary<byte, string>();
    }
}
