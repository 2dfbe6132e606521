using UnityEngine;

/// <summary>
/// The bones of a character body that cloth extras hang on, and the root bone the body moves by.
/// </summary>
public class PlayerBone : MonoBehaviour
{
    public Transform m_RootBone;
    public Transform m_BackBone;
    public Transform m_TailBone;
    public Transform m_LeftHandBone;
    public Transform m_RightHandBone;
    public Transform m_ShoulderBone;
    public Transform m_HeadWear;
    public Transform m_Pant;
    public Transform m_Coat;
    public Transform m_Wrist;
    public Transform m_CalfLeft;
    public Transform m_CalfRight;
}
