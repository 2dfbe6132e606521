using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Vehicle;

namespace PrideLor.Client.Data.Handbook
{
    /// <summary>
    /// The handbook table by cloth item, and the sprite of each cloth attribute.
    /// </summary>
    public class CHandbookInfoMgr : StaticDataMgrBase
    {
        private Dictionary<uint, CHandbookInfo> m_HandbookDic = new Dictionary<uint, CHandbookInfo>();
        private Dictionary<byte, string> m_AttrSpriteDic = new Dictionary<byte, string>();
        private Dictionary<byte, List<byte>> m_GroupAttrDic = new Dictionary<byte, List<byte>>();
        private List<CHandbookVehicleInfo> m_VehicleList = null;

        public void AddHandbookInfo(CHandbookInfo info)
        {
            m_HandbookDic[info.mItemType] = info;
        }

        /// <summary>
        /// Null for a cloth not in the handbook.
        /// </summary>
        public CHandbookInfo GetHandBookInfo(uint itemType)
        {
            CHandbookInfo info = null;
            m_HandbookDic.TryGetValue(itemType, out info);
            return info;
        }

        /// <summary>
        /// Every cloth of the handbook.
        /// </summary>
        public List<CHandbookInfo> GetAllHandbookInfo()
        {
            return new List<CHandbookInfo>(m_HandbookDic.Values);
        }

        /// <summary>
        /// An attribute of a group of the search's attribute filter, after those the group has, and
        /// its sprite; once, however often the table is read.
        /// </summary>
        public void AddGroupAttr(byte groupID, byte attrID, string spriteName)
        {
            List<byte> ids = null;
            if (!m_GroupAttrDic.TryGetValue(groupID, out ids))
            {
                ids = new List<byte>();
                m_GroupAttrDic[groupID] = ids;
            }
            if (!ids.Contains(attrID))
            {
                ids.Add(attrID);
            }
            m_AttrSpriteDic[attrID] = spriteName;
        }

        /// <summary>
        /// Empty for an unknown attribute.
        /// </summary>
        public string GetAttrSpriteNameByID(byte attrID)
        {
            string name = null;
            return m_AttrSpriteDic.TryGetValue(attrID, out name) ? name : string.Empty;
        }

        /// <summary>
        /// The attribute ids of one attribute group; empty for an unknown group, as its callers
        /// walk the list without a null check.
        /// </summary>
        public List<byte> GetGroupAttrIDByGroupID(byte groupID)
        {
            List<byte> ids = null;
            return m_GroupAttrDic.TryGetValue(groupID, out ids) ? ids : new List<byte>();
        }

        /// <summary>
        /// Makes the vehicle list once: every handbook item that the vehicle table knows as a
        /// vehicle, named as the vehicle, got the way the handbook says.
        /// </summary>
        public void InitHandbookVehicleData()
        {
            if (m_VehicleList != null)
            {
                return;
            }
            m_VehicleList = new List<CHandbookVehicleInfo>();
            foreach (CHandbookInfo info in m_HandbookDic.Values)
            {
                VehicleInfo vehicle = StaticData.VehicleMgr.GetVehicleInfoByItemType(info.mItemType);
                if (vehicle != null)
                {
                    CHandbookVehicleInfo vehicleInfo = new CHandbookVehicleInfo();
                    vehicleInfo.ItemID = info.mItemType;
                    vehicleInfo.VehicleName = vehicle.m_strVehicleName;
                    vehicleInfo.WayOfGain = info.mStrGetWay;
                    m_VehicleList.Add(vehicleInfo);
                }
            }
        }

        /// <summary>
        /// The vehicles of a tab: all of them, those for one rider or those for more; null before
        /// InitHandbookVehicleData.
        /// </summary>
        public List<CHandbookVehicleInfo> GetHandbookVehicleByType(EHankbookVehicleType type)
        {
            if (m_VehicleList == null || type == EHankbookVehicleType.All)
            {
                return m_VehicleList;
            }
            return m_VehicleList.FindAll(info =>
            {
                VehicleInfo vehicle = StaticData.VehicleMgr.GetVehicleInfoByItemType(info.ItemID);
                bool isDouble = vehicle != null && vehicle.m_nMaxPassenger > 1;
                return isDouble == (type == EHankbookVehicleType.Double);
            });
        }
    }
}
