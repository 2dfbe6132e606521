/*
 * Three public fields: a quit type byte, a quit-to byte and the ID of a kicked role.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class RoomQuitInfo
            {
                public byte m_nQuitType;
                public byte m_nQuitTo;
                public uint m_nRoleIDKicked;
            }
        }
    }
}
