/*
 * Registers a configurable scene device with the current scene behaviour and exposes its settings
 * to callers. Awake tries to register, and Update retries each frame until a current scene
 * behaviour exists. SetIndex changes the item index and registers again so the new index is picked
 * up. Center and TransCoupleEffect fall back to the object's own transform when left unassigned.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class SceneItem : MonoBehaviour, ISceneItem
{
    [SerializeField]
    private AmusementDevice m_DeviceID;

    [SerializeField]
    private int m_ItemIndex;

    [SerializeField]
    private bool m_NeedSync;

    [SerializeField]
    private float m_Distance;

    [SerializeField]
    private Transform m_Center;

    [SerializeField]
    private Transform m_TransCoupleEffect;

    [SerializeField]
    private bool m_HideTitle;

    private BehaviourOperation m_Behaviour;

    private bool m_IsRegister;

    private byte m_InviteType;

    [SerializeField]
    private Vector3 m_CameraRotate = Vector3.zero;

    public byte DeviceID
    {
        get
        {
            return (byte)this.m_DeviceID;
        }
    }

    public AmusementDevice DeviceType
    {
        get
        {
            return this.m_DeviceID;
        }
    }

    public int ItemIndex
    {
        get
        {
            return this.m_ItemIndex;
        }
    }

    public Transform Center
    {
        get
        {
            // Lazily falls back to this object's transform and caches it, so later reads skip the
            // null check.
            if (this.m_Center == null)
            {
                this.m_Center = base.gameObject.transform;
            }
            return this.m_Center;
        }
    }

    public Transform TransCoupleEffect
    {
        get
        {
            if (this.m_TransCoupleEffect == null)
            {
                this.m_TransCoupleEffect = base.gameObject.transform;
            }
            return this.m_TransCoupleEffect;
        }
    }

    public float Distance
    {
        get
        {
            return this.m_Distance;
        }
    }

    public Vector3 CameraRotate
    {
        get
        {
            return this.m_CameraRotate;
        }
    }

    public IBehaviourOperation SceneBehaviour
    {
        get
        {
            return this.m_Behaviour;
        }
    }

    public byte InviteType
    {
        get
        {
            return this.m_InviteType;
        }
        set
        {
            this.m_InviteType = value;
        }
    }

    public Transform Trans
    {
        get
        {
            return base.transform;
        }
    }

    public GameObject Go
    {
        get
        {
            return base.gameObject;
        }
    }

    public bool IsTransport
    {
        get
        {
            // True only for the two listed device kinds; every other device value is false.
            return this.m_DeviceID == AmusementDevice.QianShuiTing || this.m_DeviceID == AmusementDevice.XiaoHuoChe;
        }
    }

    public bool NeedKinematic
    {
        get
        {
            // True only for the four listed device kinds, checked through DeviceType.
            return this.DeviceType == AmusementDevice.MuMa || this.DeviceType == AmusementDevice.QiuQian || this.DeviceType == AmusementDevice.XuanZhuanYi || this.DeviceType == AmusementDevice.DaBaiChui;
        }
    }

    public bool HideTitle
    {
        get
        {
            return this.m_HideTitle;
        }
    }

    private void Awake()
    {
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.RegisterSceneItem(this);
            // m_Behaviour is assigned below, after this call, so it is still null while
            // RegisterSceneItem runs.
            this.m_IsRegister = true;
        }
        // Stays null if the object has no BehaviourOperation component.
        this.m_Behaviour = base.gameObject.GetComponent<BehaviourOperation>();
    }

    private void Update()
    {
        if (!this.m_IsRegister && CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.RegisterSceneItem(this);
            this.m_IsRegister = true;
        }
    }

    public void SetIndex(int index)
    {
        // Registers again on every call whenever a current scene behaviour exists. It neither
        // reads nor sets m_IsRegister.
        this.m_ItemIndex = index;
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.RegisterSceneItem(this);
        }
    }
}
