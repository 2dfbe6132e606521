/*
 * Describes one item-table row and classifies it from the three bytes of m_anType. The first byte
 * picks the class (equip, expendable, numerical), the second the kind within that class, and the
 * third the slot or sub-type. Each predicate checks the level above before comparing its own byte,
 * so a lower-level match only counts when the higher levels match too. For example, a third byte
 * equal to the hair value means hair only if the item is also an equip of the cloth kind. Gene
 * look-up is a linear search of the item's gene list.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// One row of the item table. m_anType holds the three levels of the item's kind: the
    /// ItemClass_Type, then the ItemEquip_Type or ItemExpendable_Type, then the slot (an
    /// ItemCloth_Type, ItemBadge_Type or ChildItemType).
    /// </summary>
    public class CItemInfo
    {
        public uint m_nType;
        public string m_strName = string.Empty;
        public string m_strIntro = string.Empty;
        public string m_strIcon = string.Empty;
        public string m_strAtlas = string.Empty;
        public string m_strAnimation = string.Empty;
        public string m_strResource = string.Empty;
        /// <summary>
        /// Created as three zero bytes; every predicate and getter indexes 0 to 2 directly, so an
        /// array put here must keep at least three entries or those calls throw
        /// IndexOutOfRangeException.
        /// </summary>
        public byte[] m_anType = new byte[3];
        public Sex_Type m_SexNeed;
        public bool m_bIsNew;
        public int m_nMatune;
        public uint m_Fashion;
        public byte AttrId;
        public ClothAttributeInfo m_ClothAttr;
        public int m_EffectLevel;
        public uint m_nClothEffect;
        public int m_ClothColor;
        public bool m_bIsOldEffectCloth;
        public List<uint> ExcludeItems = new List<uint>();
        public ushort m_nCoolDownTag;
        public float m_nCooldownTime;
        public uint m_nTriggerType;
        public uint m_nVariable;
        public List<GeneInfo> m_GeneList = new List<GeneInfo>();

        private ItemClass_Type ClassType
        {
            // The cast accepts any byte, so a first byte that is none of the listed classes makes
            // IsEquip, IsExpandable and IsNumerical all false.
            get { return (ItemClass_Type)m_anType[0]; }
        }

        /// <summary>
        /// All three class checks read only the first byte, so at most one of them is true for an
        /// item.
        /// </summary>
        public bool IsEquip()
        {
            return ClassType == ItemClass_Type.ItemClassType_Equip;
        }

        public bool IsExpandable()
        {
            return ClassType == ItemClass_Type.ItemClassType_Expendable;
        }

        public bool IsNumerical()
        {
            return ClassType == ItemClass_Type.ItemClassType_Numerical;
        }

        /// <summary>
        /// The class is checked before the second byte because that byte is read against a
        /// different enum for equips than for expendables.
        /// </summary>
        private bool IsEquipOf(ItemEquip_Type type)
        {
            return IsEquip() && m_anType[1] == (byte)type;
        }

        private bool IsExpandableOf(ItemExpendable_Type type)
        {
            return IsExpandable() && m_anType[1] == (byte)type;
        }

        public bool IsCloth()
        {
            return IsEquipOf(ItemEquip_Type.ItemEquipType_Cloth);
        }

        public bool IsBadge()
        {
            return IsEquipOf(ItemEquip_Type.ItemEquipType_Badge);
        }

        public bool IsVehicle()
        {
            return IsEquipOf(ItemEquip_Type.ItemEquipType_Vehicle);
        }

        public bool IsChildCloth()
        {
            // A child cloth passes IsEquip too, but it carries the Child value in the second byte,
            // so the adult cloth slot checks below test against a different kind.
            return IsEquipOf(ItemEquip_Type.ItemEquipType_Child);
        }

        public bool IsChildProps()
        {
            return IsExpandableOf(ItemExpendable_Type.ItemExpendableType_Child);
        }

        /// <summary>
        /// Covers a child equip and a child expendable alike; GetChildType returns the third byte
        /// for either one.
        /// </summary>
        public bool IsChildItem()
        {
            return IsChildCloth() || IsChildProps();
        }

        /// <summary>
        /// Both the wedding ring and the special ring badges.
        /// </summary>
        public bool IsWeddingRing()
        {
            // Only the third byte tells the two ring kinds apart; any other badge sub-type gives
            // false.
            return IsBadge() && (m_anType[2] == (byte)ItemBadge_Type.ItemBadge_Type_WeddingRing
                || m_anType[2] == (byte)ItemBadge_Type.ItemBadge_Type_SpecialRing);
        }

        public bool IsPacketExpandable()
        {
            return IsExpandableOf(ItemExpendable_Type.ItemExpendableType_Packet);
        }

        public bool IsBoxExpandable()
        {
            return IsExpandableOf(ItemExpendable_Type.ItemExpendableType_Box);
        }

        public bool IsDynamicBoxExpandable()
        {
            return IsExpandableOf(ItemExpendable_Type.ItemExpendableType_DynamicBox);
        }

        public bool IsJackpotBoxExpandable()
        {
            return IsExpandableOf(ItemExpendable_Type.ItemExpendableType_JackpotBox);
        }

        public bool IsTransformExpandable()
        {
            return IsExpandableOf(ItemExpendable_Type.ItemExpendableType_Transform);
        }

        public bool IsHorseRaceLamp()
        {
            return IsExpandableOf(ItemExpendable_Type.ItemExpendableType_HorseRaceLamp);
        }

        public bool IsEffectSealExpandable()
        {
            return IsExpandableOf(ItemExpendable_Type.ItemExpendableType_Seal);
        }

        public bool IsSkinCandy()
        {
            return IsExpandableOf(ItemExpendable_Type.ItemExpendableType_ChangeColorCandy);
        }

        /// <summary>
        /// An item opened with another item, the one m_nTriggerType names (a box and its key).
        /// </summary>
        public bool IsTriggerExpandable()
        {
            // Unlike the other expendable checks, this reads m_nTriggerType rather than the second
            // byte, so it can be true together with IsBoxExpandable or any other expendable kind.
            return IsExpandable() && m_nTriggerType != 0;
        }

        /// <summary>
        /// The cloth slot, the third type level.
        /// </summary>
        public int GetClothPos()
        {
            // Returns the raw third byte without checking that the item is a cloth, so every item
            // kind gets a value; callers must test IsCloth themselves when that matters.
            return m_anType[2];
        }

        /// <summary>
        /// Reads the same byte as GetClothPos, so the two always return equal results.
        /// </summary>
        public int GetClothItemType()
        {
            return m_anType[2];
        }

        public byte GetChildType()
        {
            return m_anType[2];
        }

        private bool IsClothOf(ItemCloth_Type type)
        {
            // Every adult slot predicate below goes through here, so each is false for an item
            // that is not an equip of the cloth kind even when its third byte matches.
            return IsCloth() && m_anType[2] == (byte)type;
        }

        public bool IsItemCloth_Type_Hair() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Hair); }
        public bool IsItemCloth_Type_Face() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Face); }
        public bool IsItemCloth_Type_Body() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Body); }
        public bool IsItemCloth_Type_Gloves() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Gloves); }
        public bool IsItemCloth_Type_Leg() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Leg); }
        public bool IsItemCapsule_Type_Cap() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Cap); }
        public bool IsItemCloth_Type_Facial_Content() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Facial_Content); }
        public bool IsItemCloth_Type_Shoulders() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Shoulders); }
        public bool IsItemCloth_Type_Wing() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Wing); }
        public bool IsItemCloth_Type_LeftHand() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_LeftHand); }
        public bool IsItemCloth_Type_RightHand() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_RightHand); }
        public bool IsItemCloth_Type_Wrist() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Wrist); }
        public bool IsItemCloth_Type_Hip() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Hip); }
        public bool IsOther() { return IsClothOf(ItemCloth_Type.ItemCloth_Other); }
        public bool IsItemCloth_Type_Socks() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Socks); }
        public bool IsItemCloth_Type_Feet() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Feet); }
        public bool IsItemCloth_Type_Skin() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Skin); }
        public bool IsItemCloth_Type_Suit() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Suit); }
        public bool IsItemCloth_Type_LegWear() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_LegWear); }

        public bool IsItemCloth_Type_Tattoo()
        {
            // Any of the three tattoo slots (arm, leg, body) counts.
            return IsClothOf(ItemCloth_Type.ItemCloth_Type_TattooArm) || IsClothOf(ItemCloth_Type.ItemCloth_Type_TattooLeg)
                || IsClothOf(ItemCloth_Type.ItemCloth_Type_TattooBody);
        }

        private bool IsChildClothOf(ChildItemType type)
        {
            // The child slots are compared against ChildItemType, a separate enum from
            // ItemCloth_Type, and only for child equips.
            return IsChildCloth() && m_anType[2] == (byte)type;
        }

        public bool IsChildCloth_Type_Hair() { return IsChildClothOf(ChildItemType.ItemType_Hair); }
        public bool IsChildCloth_Type_Face() { return IsChildClothOf(ChildItemType.ItemType_Face); }
        public bool IsChildCloth_Type_Suit() { return IsChildClothOf(ChildItemType.ItemType_Suit); }
        public bool IsChildCloth_Type_Skin() { return IsChildClothOf(ChildItemType.ItemType_Skin); }
        public bool IsChildCloth_Type_RightHand() { return IsChildClothOf(ChildItemType.ItemType_RightHand); }

        /// <summary>
        /// Null when the item carries no gene of that id.
        /// </summary>
        public GeneInfo GetGeneInfo(ushort geneID)
        {
            // List.Find stops at the first gene with that id, so a later duplicate id is never
            // returned.
            return m_GeneList.Find(gene => gene.m_nGeneID == geneID);
        }
    }
}
