using UnityEngine;

/// <summary>
/// The bones of a character body that cloth extras hang on, and the root bone the body moves by;
/// each extra hangs at its bone with the offset set for it (four shoulder slots: left 1, left 2,
/// right 1, right 2).
/// </summary>
public class PlayerBone : MonoBehaviour
{
    public Transform m_RootBone;
    public Transform m_BackBone;
    public Transform m_TailBone;
    public Transform m_LeftHandBone;
    public Transform m_RightHandBone;
    public Transform[] m_ShoulderBone = new Transform[4];
    public Transform m_HeadWear;
    public Transform m_Pant;
    public Transform m_Coat;
    public Transform m_Wrist;
    public Transform m_CalfLeft;
    public Transform m_CalfRight;

    public Vector3 WingOffsetPos;
    public Vector3 WingOffsetRot;
    public Vector3 HipOffsetPos;
    public Vector3 HipOffsetRot;
    public Vector3 LeftHandOffsetPos;
    public Vector3 LeftHandOffsetRot;
    public Vector3 RightHandOffsetPos;
    public Vector3 RightHandOffsetRot;
    public Vector3[] ShoulderOffsetPos = new Vector3[4];
    public Vector3[] ShoulderOffsetRot = new Vector3[4];
    public Vector3 HeadWearOffsetPos;
    public Vector3 HeadWearOffsetRot;
    public Vector3 PantOffsetPos;
    public Vector3 PantOffsetRot;
    public Vector3 CoatOffsetPos;
    public Vector3 CoatOffsetRot;
    public Vector3 WristOffsetPos;
    public Vector3 WristOffsetRot;
    public Vector3 CalfLeftOffsetPos;
    public Vector3 CalfLeftOffsetRot;
    public Vector3 CalfRightOffsetPos;
    public Vector3 CalfRightOffsetRot;
}
