// Stand-in for NGUI's SpringPosition: eases an object to a target local position over the
// engine's frames, then sends callWhenFinished to eventReceiver.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
    /// <summary>
    /// This stub never reads ignoreTimeScale and always uses scaled Time.deltaTime, while NGUI's
    /// SpringPosition switches to real time when it is set.
    /// </summary>
    public bool ignoreTimeScale;
    public GameObject eventReceiver;
    public string callWhenFinished;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPosition>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        Vector3 pos = Vector3.Lerp(transform.localPosition, target, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
        if ((target - pos).sqrMagnitude >= 0.0001f)
        {
            transform.localPosition = pos;
            return;
        }
        transform.localPosition = target;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
        {
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }
}
