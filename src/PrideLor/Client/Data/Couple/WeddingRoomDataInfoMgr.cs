using System.Collections.Generic;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// The wedding room types in table order.
    /// </summary>
    public class WeddingRoomDataInfoMgr : StaticDataMgrBase
    {
        private List<WeddingRoomSceneInfo> m_RoomTypeList = new List<WeddingRoomSceneInfo>();

        public List<WeddingRoomSceneInfo> GetAllWeddingRoomType()
        {
            return m_RoomTypeList;
        }
    }
}
