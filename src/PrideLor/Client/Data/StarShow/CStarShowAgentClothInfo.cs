/*
 * Holds one cloth set read from an XQFileStream: a byte id and a counted list of pairs, each a
 * cloth slot type and a cloth id. The pairs go into a dictionary keyed by slot type, so at most
 * one cloth per slot is kept.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowAgentClothInfo : IStaticDataBase, IXQFileLoadable
    {
        private uint m_Id;

        private Dictionary<ItemCloth_Type, uint> m_ClothDic = null;

        public CStarShowAgentClothInfo()
            : base()
        {
        }

        public uint ID
        {
            get { return m_Id; }
        }

        public Dictionary<ItemCloth_Type, uint> ClothDic
        {
            get { return m_ClothDic; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                // The id is stored as a single byte, so it ranges from 0 to 255.
                this.m_Id = file.ReadByte();
                ushort typeNum = file.ReadUShort();
                m_ClothDic = new Dictionary<ItemCloth_Type, uint>();

                ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Begin;
                uint clothId = 0;

                // Each entry is a byte cloth type followed by a uint cloth id, so every pair takes
                // five bytes.
                for (int i = 0; i < typeNum; i++)
                {
                    clothType = (ItemCloth_Type)file.ReadByte();
                    clothId = file.ReadUInt();

                    // On a repeated slot type the first cloth id wins and the later one is only
                    // logged. Both values of the pair have already been read, so the stream stays
                    // aligned.
                    if (!m_ClothDic.ContainsKey(clothType))
                    {
                        m_ClothDic.Add(clothType, clothId);
                    }
                    else
                    {
                        Debug.LogError("CStarShowAgentClothInfo.Load m_ClothDic m_ClothDic has SameKey : " + clothType);
                    }
                }
                return true;
            }
            return false;
        }
    }
}
