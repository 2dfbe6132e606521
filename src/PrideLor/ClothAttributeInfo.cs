/*
 * Pairs an attribute ID byte with its uint value.
 */
using UnityEngine;
namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class ClothAttributeInfo
            {
                public byte m_nAttrID;
                public uint m_nAttrValue;

                public ClothAttributeInfo(byte id, uint val)
                {
                    m_nAttrID = id;
                    m_nAttrValue = val;
                }

                /// <summary>
                /// Builds a separate object with the same ID and value, so edits to the copy leave
                /// the source alone; a null argument throws NullReferenceException.
                /// </summary>
                public static ClothAttributeInfo CopyClothAttributeInfo(ClothAttributeInfo attInfo)
                {
                    return new ClothAttributeInfo(attInfo.m_nAttrID, attInfo.m_nAttrValue);
                }
            }
        }
    }
}
