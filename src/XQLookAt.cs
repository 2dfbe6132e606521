using UnityEngine;

/// <summary>
/// Turns the object toward its look target, each frame after the animations, while Looking is on.
/// </summary>
public class XQLookAt : MonoBehaviour
{
    public Transform LookTarget = null;

    public bool Looking = false;

    void LateUpdate()
    {
        if (Looking && LookTarget != null)
        {
            transform.LookAt(LookTarget.position);
        }
    }
}
