/*
 * VehicleInfo reads one vehicle record from an XQFileStream. VehicleInfoMgr reads a ushort record
 * count, loads that many records into a list that replaces the previous one, and then closes the
 * stream. Lookups scan the list linearly and return the first record whose vehicle ID or item type
 * matches, or null. The read order in Load differs from the field declaration order, and the file
 * must follow the read order.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Vehicle
{
    public class VehicleInfo
    {
        public uint m_nVehicleID;

        public string m_strVehicleName = string.Empty;

        public uint m_nVehicleItemType;

        public byte m_nVehicleType;

        public string m_strResourceName = string.Empty;

        public string m_strVehicleAniName = string.Empty;

        public string m_strStandbyAniName = string.Empty;

        public string m_strMovingAniName = string.Empty;

        public byte m_nCollisionType;

        public int m_nMaxPassenger;

        public float m_nVehicleSpeed;

        public VehicleInfo()
        {
        }
        /// <summary>
        /// Reads ID, item type, vehicle type, max passengers and speed, then five length-prefixed
        /// strings, and finally the collision type. It always returns true.
        /// </summary>
        public bool Load(ref XQFileStream file)
        {
            file.ReadUInt(ref m_nVehicleID);
            file.ReadUInt(ref m_nVehicleItemType);
            file.ReadByte(ref m_nVehicleType);
            file.ReadInt(ref m_nMaxPassenger);
            int _Speed = 0;
            file.ReadInt(ref _Speed);
            // Speed is stored as an integer in tenths; for example, 35 becomes 3.5f.
            m_nVehicleSpeed = (float)_Speed / 10; 

            // This one length variable is reused for each string. Every string is preceded by its
            // own ushort length.
            ushort iStringLen = 0;

            file.ReadUShort(ref iStringLen);
            file.ReadString(ref m_strVehicleName, iStringLen);

            file.ReadUShort(ref iStringLen);
            file.ReadString(ref m_strResourceName, iStringLen);

            file.ReadUShort(ref iStringLen);
            file.ReadString(ref m_strVehicleAniName, iStringLen);

            file.ReadUShort(ref iStringLen);
            file.ReadString(ref m_strStandbyAniName, iStringLen);

            file.ReadUShort(ref iStringLen);
            file.ReadString(ref m_strMovingAniName, iStringLen);

            m_nCollisionType = file.ReadByte();

            return true;
        }
    }

    public class VehicleInfoMgr
    {
        private List<VehicleInfo> m_ListVehicleInfo = new List<VehicleInfo>();

        public VehicleInfoMgr()
        {
        }
        /// <summary>
        /// 加载载具表
        /// </summary>
        public bool LoadVehicleDataInfo(XQFileStream file)
        {
            // If the stream is null or not open, it returns false and leaves the existing list
            // untouched.
            if (file != null && file.IsOpen())
            {
                ushort dataNum = 0;
                file.ReadUShort(ref dataNum);
                // The list is cleared only after the count has been read, so a successful load
                // replaces all earlier records.
                m_ListVehicleInfo.Clear();
                for (int i = 0; i < dataNum; ++i)
                {
                    VehicleInfo kVehicleInfo = new VehicleInfo();
                    kVehicleInfo.Load(ref file);
                    m_ListVehicleInfo.Add(kVehicleInfo);
                }
                // The stream is closed here on success, so the caller cannot read anything more
                // from it.
                file.Close();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 根据载具ID查找载具
        /// </summary>
        public VehicleInfo GetVehicleInfoByID(uint vehicleID)
        {
            VehicleInfo kVehicleInfo = null;
            // Returns the first match, so a later record with a duplicate ID can never be found.
            for (int i = 0; i < m_ListVehicleInfo.Count; ++i)
            {
                if (m_ListVehicleInfo[i] != null && m_ListVehicleInfo[i].m_nVehicleID == vehicleID)
                {
                    kVehicleInfo = m_ListVehicleInfo[i];
                    break;
                }
            }
            return kVehicleInfo;
        }
        /// <summary>
        /// 根据载具道具类型查找载具
        /// </summary>
        public VehicleInfo GetVehicleInfoByItemType(uint itemType)
        {
            VehicleInfo kVehicleInfo = null;
            for (int i = 0; i < m_ListVehicleInfo.Count; ++i)
            {
                if (m_ListVehicleInfo[i] != null && m_ListVehicleInfo[i].m_nVehicleItemType == itemType)
                {
                    kVehicleInfo = m_ListVehicleInfo[i];
                    break;
                }
            }
            return kVehicleInfo;
        }
    }
}
