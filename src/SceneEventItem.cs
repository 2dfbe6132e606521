/*
 * Registers this object with the current scene behaviour as an event item and exposes its
 * serialized event as a byte. Awake tries first, and Update retries each frame until a current
 * scene behaviour exists; m_IsRegister then stops further registrations.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class SceneEventItem : MonoBehaviour, ISceneEventItem
{
    [SerializeField]
    private AmusementEvent m_EventID;

    private bool m_IsRegister;

    public byte EventID
    {
        get
        {
            return (byte)this.m_EventID;
        }
    }

    public GameObject Go
    {
        get
        {
            return base.gameObject;
        }
    }

    private void Awake()
    {
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.RegisterSceneEventItem(this);
            this.m_IsRegister = true;
        }
    }

    private void Update()
    {
        if (!this.m_IsRegister && CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.RegisterSceneEventItem(this);
            this.m_IsRegister = true;
        }
    }
}
