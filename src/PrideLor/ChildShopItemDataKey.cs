/*
 * A hashable key built from a cloth type byte and a sort type byte; Equals compares the packed
 * hash values, so two keys are equal exactly when both bytes match.
 */
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class ChildShopItemDataKey
            {
                public byte m_ChildClothType = 0;
                public byte m_SortType = (byte)ChildCharm_Attractive_Type.CharmChildCloth_Invalid;

                public ChildShopItemDataKey(byte clothType, byte sortType)
                {
                    m_ChildClothType = clothType;
                    m_SortType = sortType;
                }

                /// <summary>
                /// Packs the two bytes into one int: type 3 and sort 5 give 3*256+5 = 773, and with
                /// both in 0-255 no two pairs collide. The fields are public, so they must not
                /// change while the key sits in a hashed collection.
                /// </summary>
                public override int GetHashCode()
                {
                    return (m_ChildClothType << 8) + m_SortType;
                }

                /// <summary>
                /// Null or objects of another type compare unequal.
                /// </summary>
                public override bool Equals(object obj)
                {
                    ChildShopItemDataKey other = obj as ChildShopItemDataKey;

                    if (other != null)
                    {
                        if (other.GetHashCode() == this.GetHashCode())
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
    }
}
