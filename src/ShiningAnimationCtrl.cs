/*
 * Switches a legacy Animation between Fly and Idle in response to two global messenger events. An
 * event is acted on only when its Transform matches this object's root. A switch event crossfades
 * to Fly, and Update counts down the Fly clip length before crossfading back to Idle. A stop event
 * jumps straight to Idle while Fly is playing.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using UnityEngine;

public class ShiningAnimationCtrl : MonoBehaviour
{
    [SerializeField]
    private Animation mCurrentAnimation;

    private float mClipLength;

    private bool mIsPlayIdle;

    private Transform mParent;

    public string Idle
    {
        get
        {
            return "Idle";
        }
    }

    public string Fly
    {
        get
        {
            return "Fly";
        }
    }

    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so disabled objects receive no
        // events.
        Messenger<string, Transform>.AddListener("SHINING_SWITCHANITION_EVT", new Callback<string, Transform>(this.OnSwitch));
        Messenger<Transform>.AddListener("SHINING_STOPJEWELRY_EVT", new Callback<Transform>(this.OnStop));
    }

    private void OnDisable()
    {
        Messenger<string, Transform>.RemoveListener("SHINING_SWITCHANITION_EVT", new Callback<string, Transform>(this.OnSwitch));
        Messenger<Transform>.RemoveListener("SHINING_STOPJEWELRY_EVT", new Callback<Transform>(this.OnStop));
        // Clearing the flag keeps a countdown that was interrupted from resuming when the object
        // is enabled again.
        this.mIsPlayIdle = false;
    }

    private void Update()
    {
        if (this.mIsPlayIdle)
        {
            // mClipLength was set by CrossFade to the Fly clip length. When it reaches zero, the
            // object returns to Idle once.
            this.mClipLength -= Time.deltaTime;
            if (this.mClipLength <= 0f)
            {
                this.mIsPlayIdle = false;
                this.CrossFade(this.Idle);
            }
        }
    }

    private void OnSwitch(string clipName, Transform parent)
    {
        // The match is case-sensitive against the upper-cased object name, e.g. an object named
        // "Ring" needs clipName to contain "RING". The countdown only starts if a Fly clip exists.
        if (this.IsSendToMe(parent) && clipName.Contains(base.name.ToUpper()) && this.CrossFade(this.Fly))
        {
            this.mIsPlayIdle = true;
        }
    }

    private void OnStop(Transform parent)
    {
        if (this.IsSendToMe(parent) && this.IsPlaying(this.Fly) && this.mCurrentAnimation != null)
        {
            this.mCurrentAnimation.Play(this.Idle);
        }
    }

    private bool IsSendToMe(Transform parent)
    {
        bool result = false;
        if (this.mParent == null)
        {
            // The root is looked up once and cached for later events.
            this.mParent = CommonFunc.GetRootGameObject(base.transform);
        }
        if (this.mParent == parent)
        {
            result = true;
        }
        return result;
    }

    private bool CrossFade(string animation)
    {
        if (this.mCurrentAnimation != null)
        {
            AnimationClip clip = this.mCurrentAnimation.GetClip(animation);
            if (clip != null)
            {
                this.mCurrentAnimation.CrossFade(animation);
                // Also runs for the Idle crossfade, but then mIsPlayIdle is false and the value
                // goes unused.
                this.mClipLength = clip.length;
                return true;
            }
        }
        return false;
    }

    private bool IsPlaying(string animation)
    {
        if (this.mCurrentAnimation != null)
        {
            return this.mCurrentAnimation.IsPlaying(animation);
        }
        Debug.LogWarning("IsAnimationPlaying failed. Animation can not be null." + animation);
        return false;
    }
}
