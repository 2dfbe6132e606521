/*
 * Pairs a group ID byte with an added value set through the constructor; both fields stay public
 * and writable.
 */
using UnityEngine;
namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class StoneAddedValueInfo
            {
                public byte m_nGroupID;
                public uint m_nAddedValue;

                public StoneAddedValueInfo(byte groupID, uint addedVal)
                {
                    m_nGroupID = groupID;
                    m_nAddedValue = addedVal;
                }
            }
        }
    }
}
