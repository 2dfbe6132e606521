/*
 * Holds a Texture2D, a byte array and an int m_AssetRefer, starting as null, null and 0.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class PhotoInfo
            {
                public Texture2D m_Texture = null;
                public byte[] m_Bytes = null;
                public int m_AssetRefer = 0;
            }
        }
    }
}
