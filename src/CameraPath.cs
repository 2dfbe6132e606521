/*
 * A serializable pair of transforms, a pivot and a target, for editing in the inspector.
 */
using UnityEngine;

[System.Serializable]
class CameraPath{
	public Transform m_Pivot;
	public Transform m_Target;
}
