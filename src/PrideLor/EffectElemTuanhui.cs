/*
 * Extends EffectBase with an effect ID, a Transform reference and a position that starts at the
 * origin.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class EffectElemTuanhui : EffectBase
            {
                public ushort nEffectId;
                public Transform tf;
                public Vector3 Pos = Vector3.zero;
            }
        }
    }
}
