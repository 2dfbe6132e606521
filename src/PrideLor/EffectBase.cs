/*
 * Base data for an effect: a name that defaults to empty, an attach part, and two GameObject
 * references that start null.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class EffectBase
            {
                public string EffectName = string.Empty;
                public EffectPart AttachPart;
                public GameObject EffectMain;
                public GameObject EffectAux;
                
            }
        }
    }
}
