using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Cloth
{
    /// <summary>
    /// What a seal item puts on clothes: its level and suit, and the effect for each cloth slot.
    /// </summary>
    public class ClothEffectSealInfo
    {
        public uint ItemType;
        public ushort Level;
        public uint SuitID;
        public Dictionary<ItemCloth_Type, uint> m_EffectIDs = new Dictionary<ItemCloth_Type, uint>();

        /// <summary>
        /// 0 for a slot the seal does not serve.
        /// </summary>
        public uint GetEffectId(ItemCloth_Type clothType)
        {
            uint effectID = 0;
            m_EffectIDs.TryGetValue(clothType, out effectID);
            return effectID;
        }
    }
}
