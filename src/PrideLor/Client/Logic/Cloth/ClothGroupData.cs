using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// The player's saved outfits (cloth groups), the one worn now, and the clothes of each group
    /// the server confirmed saving.
    /// </summary>
    public class ClothGroupData
    {
        public static byte m_nCurrentGroupID = 0;
        public static List<ClothGroupInfo> m_listClothGroup = new List<ClothGroupInfo>();
        public static Dictionary<byte, List<ClothGroupItemInfo>> m_dicClothGroupItems = new Dictionary<byte, List<ClothGroupItemInfo>>();

        public static void ClearClothGroupCache()
        {
            m_nCurrentGroupID = 0;
            m_listClothGroup.Clear();
            m_dicClothGroupItems.Clear();
        }
    }
}
