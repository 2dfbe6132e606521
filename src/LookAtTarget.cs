using UnityEngine;

/// <summary>
/// Keeps the camera it is on turned towards target each frame; with hasSpeed it turns there
/// gradually, without it at once.
/// </summary>
public class LookAtTarget : MonoBehaviour
{
    public Transform target;
    public bool hasSpeed = true;
    public float speed = 5f;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        Quaternion look = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
        transform.rotation = hasSpeed ? Quaternion.Slerp(transform.rotation, look, speed * Time.deltaTime) : look;
    }
}
