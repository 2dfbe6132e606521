/*
 * Holds one child's data as decoded from the server and exposes it through properties. DoDecode
 * reads IDs, name, sex, level, experience and a ushort-counted set of worn items into a
 * type-to-item dictionary. The child response messages create one ChildAttr per record and call
 * DoDecode on it. Refresh copies another instance's fields into this one, and GetItemIDByType
 * looks up the worn item for a slot.
 */
namespace PrideLor.Client.Network.Child
{
    using PrideLor.Client.Common;
    using System.Collections.Generic;

    public class ChildAttr
    {
        private uint m_nParentsID;
        private uint m_nChildID;
        private uint m_BringOutID;
        private string m_strChildName;
        private bool m_bIsBoy;
        private ushort m_nChildLevel;
        private uint m_nChildExp;
        /// <summary>
        /// Built by DoDecode, or lazily by CurBodyClothDic. After Refresh it may be the same object
        /// as another instance's dictionary.
        /// </summary>
        private Dictionary<ChildItemType, uint> m_CurBodyClothDic;

        public uint BringOutID
        {
            get
            {
                return this.m_BringOutID;
            }
            set
            {
                this.m_BringOutID = value;
            }
        }

        public uint ChildExp
        {
            get
            {
                return this.m_nChildExp;
            }
            set
            {
                this.m_nChildExp = value;
            }
        }

        public uint ChildID
        {
            get
            {
                return this.m_nChildID;
            }
            set
            {
                this.m_nChildID = value;
            }
        }

        public ushort ChildLevel
        {
            get
            {
                return this.m_nChildLevel;
            }
            set
            {
                this.m_nChildLevel = value;
            }
        }

        /// <summary>
        /// Creates an empty dictionary on first access when none exists, so callers never get null
        /// from this property.
        /// </summary>
        public Dictionary<ChildItemType, uint> CurBodyClothDic
        {
            get
            {
                if (this.m_CurBodyClothDic == null)
                {
                    this.m_CurBodyClothDic = new Dictionary<ChildItemType, uint>();
                }
                return this.m_CurBodyClothDic;
            }
        }

        /// <summary>
        /// Field order must match the server record exactly, because every read advances the shared
        /// buffer and list replies decode several records back to back.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            this.m_nParentsID = DataIn.GetUInt();
            this.m_nChildID = DataIn.GetUInt();
            this.m_BringOutID = DataIn.GetUInt();
            this.m_strChildName = DataIn.GetPerfixString();
            this.m_bIsBoy = DataIn.GetBool();
            this.m_nChildLevel = DataIn.GetUShort();
            this.m_nChildExp = DataIn.GetUInt();
            // A new dictionary replaces any earlier one, so items from a previous decode never
            // linger.
            this.m_CurBodyClothDic = new Dictionary<ChildItemType, uint>();
            ushort _bodyItemNum = DataIn.GetUShort();
            for (int i = 0; i < _bodyItemNum; i++)
            {
                byte itemType = DataIn.GetByte();
                uint itemID = DataIn.GetUInt();
                ChildItemType type = (ChildItemType) itemType;
                // A repeated item type overwrites the earlier entry. If the same type arrives with
                // item 10 and then item 20, item 20 is kept.
                if (!this.m_CurBodyClothDic.ContainsKey(type))
                {
                    this.m_CurBodyClothDic.Add(type, itemID);
                }
                else
                {
                    this.m_CurBodyClothDic[type] = itemID;
                }
            }
        }

        /// <summary>
        /// Returns 0 when the slot has no entry. Because it reads through CurBodyClothDic, the null
        /// check always passes and the dictionary is created if it was missing.
        /// </summary>
        public uint GetItemIDByType(ChildItemType type)
        {
            uint result = 0;
            if ((this.CurBodyClothDic != null) && this.CurBodyClothDic.ContainsKey(type))
            {
                result = this.CurBodyClothDic[type];
            }
            return result;
        }

        public bool IsBoy
        {
            get
            {
                return this.m_bIsBoy;
            }
            set
            {
                this.m_bIsBoy = value;
            }
        }

        public uint ParentsID
        {
            get
            {
                return this.m_nParentsID;
            }
            set
            {
                this.m_nParentsID = value;
            }
        }

        /// <summary>
        /// A null argument changes nothing. The cloth dictionary is assigned by reference, not
        /// copied, so both instances then share it and a change made through either is seen by
        /// both.
        /// </summary>
        public void Refresh(ChildAttr attr)
        {
            if (attr != null)
            {
                this.m_nParentsID = attr.m_nParentsID;
                this.m_nChildID = attr.m_nChildID;
                this.m_BringOutID = attr.m_BringOutID;
                this.m_strChildName = attr.m_strChildName;
                this.m_bIsBoy = attr.m_bIsBoy;
                this.m_nChildLevel = attr.m_nChildLevel;
                this.m_nChildExp = attr.m_nChildExp;
                this.m_CurBodyClothDic = attr.m_CurBodyClothDic;
            }
        }

        /// <summary>
        /// Maps onto m_bIsBoy: Male gives true, and any other Sex_Type value gives false.
        /// </summary>
        public Sex_Type SexType
        {
            get
            {
                return this.m_bIsBoy ? Sex_Type.Male : Sex_Type.Female;
            }
            set
            {
                this.m_bIsBoy = value == Sex_Type.Male;
            }
        }

        public string StrChildName
        {
            get
            {
                return this.m_strChildName;
            }
            set
            {
                this.m_strChildName = value;
            }
        }
    }
}
