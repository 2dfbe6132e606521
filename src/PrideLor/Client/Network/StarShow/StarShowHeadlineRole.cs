/*
 * Decodes one headline role: a uint id, the name and group strings, then a ushort count of
 * clothing pairs. Each pair has a slot byte and a uint cloth id, and the pairs fill a dictionary
 * keyed by slot.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
    public class StarShowHeadlineRole
    {
        //UINT32	nRoleId
        public UInt32 m_nRoleId;
        //STRING StrName
        public String m_StrName;
        //STRING StrGroup
        public String m_StrGroupName;
        //Map<ItemCloth_Type, UINT32> cloths
        public Dictionary<ItemCloth_Type, UInt32> m_ClothDic;

        public StarShowHeadlineRole()
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_StrName = DataIn.GetPerfixString();
            m_StrGroupName = DataIn.GetPerfixString();
            // With a count of 0, the dictionary stays empty.
            UInt16 nClothCount = DataIn.GetUShort();
            m_ClothDic = new Dictionary<ItemCloth_Type, uint>();
            ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Begin;
            UInt32 nClothId = 0;
            for (UInt16 i = 0; i < nClothCount; i++)
            {
                clothType = (ItemCloth_Type)DataIn.GetByte();
                nClothId = DataIn.GetUInt();
                // For a repeated slot, the first cloth id is kept. Later pairs are still read, so
                // the cursor stays aligned.
                if (!m_ClothDic.ContainsKey(clothType))
                {
                    m_ClothDic.Add(clothType, nClothId);
                }
            }
        }
    }
}
