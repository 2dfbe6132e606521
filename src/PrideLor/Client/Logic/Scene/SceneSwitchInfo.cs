/*
 * Holds a callback typed to return an IEnumerator, together with an arbitrary data object.
 */
using PrideLor.Client.Common;
using System.Collections;

namespace PrideLor.Client.Logic.Scene
{
    public class SceneSwitchInfo
    {
        public CallbackReturn<IEnumerator, object> m_ItorCb;
        public object m_Data;
    }
}
