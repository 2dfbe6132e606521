/*
 * Holds a legacy Animation on a chosen start frame and plays it forward from that frame on
 * request. Start freezes it there, and both methods reset the time first.
 */
using UnityEngine;

public class SceneItemAni : MonoBehaviour
{
    [SerializeField]
    private Animation m_Animation;

    [SerializeField]
    private int m_StartFrame;

    private void Start()
    {
        this.StopAni();
    }

    [ContextMenu("PlayAni")]
    public void PlayAni()
    {
        if (this.m_Animation != null && this.m_Animation.clip != null)
        {
            AnimationState animationState = this.m_Animation[this.m_Animation.clip.name];
            // Converts the frame to seconds, e.g. frame 30 at 30 fps starts at 1 second.
            animationState.time = (float)this.m_StartFrame / this.m_Animation.clip.frameRate;
            animationState.speed = 1f;
            this.m_Animation.Play();
        }
    }

    [ContextMenu("StopAni")]
    public void StopAni()
    {
        if (this.m_Animation != null && this.m_Animation.clip != null)
        {
            AnimationState animationState = this.m_Animation[this.m_Animation.clip.name];
            animationState.time = (float)this.m_StartFrame / this.m_Animation.clip.frameRate;
            // Playing at speed 0 keeps the clip active but frozen on the start frame.
            animationState.speed = 0f;
            this.m_Animation.Play();
        }
    }
}
