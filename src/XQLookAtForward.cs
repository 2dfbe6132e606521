using UnityEngine;

/// <summary>
/// Keeps the object facing its look target, each frame after the animations.
/// </summary>
public class XQLookAtForward : MonoBehaviour
{
    public Transform LookTarget = null;

    void LateUpdate()
    {
        if (LookTarget != null)
        {
            transform.LookAt(LookTarget.position);
        }
    }
}
