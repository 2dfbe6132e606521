using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// The player's saved outfits (cloth groups) and the one worn now, as the server sent them.
    /// </summary>
    public class ClothGroupData
    {
        public static byte m_nCurrentGroupID = 0;
        public static List<ClothGroupInfo> m_listClothGroup = new List<ClothGroupInfo>();

        public static void ClearClothGroupCache()
        {
            m_nCurrentGroupID = 0;
            m_listClothGroup.Clear();
        }
    }
}
