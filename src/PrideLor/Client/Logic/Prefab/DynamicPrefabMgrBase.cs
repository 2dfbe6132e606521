using UnityEngine;
using PrideLor.Client.Common.Messengers;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// A part of the screen made from its prefab the first time it is shown and kept across
    /// scenes; what it is to show is broadcast to it under its event.
    /// </summary>
    public abstract class DynamicPrefabMgrBase
    {
        private GameObject m_PrefabObj;

        protected abstract string PrefabName { get; }

        protected abstract string EventDef { get; }

        /// <summary>
        /// Where the prefab is missing the log says so, and nothing listens to the event.
        /// </summary>
        protected void ShowPrefab(object info)
        {
            if (m_PrefabObj == null)
            {
                GameObject prefab = Resources.Load(PrefabName) as GameObject;
                if (prefab != null)
                {
                    m_PrefabObj = Object.Instantiate(prefab) as GameObject;
                    Object.DontDestroyOnLoad(m_PrefabObj);
                }
                else
                {
                    Debug.LogError("DynamicPrefabMgr: no prefab " + PrefabName);
                }
            }
            Messenger<object>.Broadcast(EventDef, info, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
