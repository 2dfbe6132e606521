/*
 * Extends EffectBase with a gene ID, an effect ID and a priority, all starting at zero.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class EffectElem : EffectBase
            {
                public ushort GeneID;
                public int EffectID;
                public int EffectPriority;
            }
        }
    }
}
