/*
 * Holds a voice's URL and length in seconds, both fixed at construction, plus an IsAutoEnd flag
 * that starts true and can be changed later.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class VoicePlayInfo
{
    private float mVoiceSecond = 0.0f;
    public VoicePlayInfo(string voiceUrl, float voiceSecond)
    {
        mVoiceUrl = voiceUrl;
        mVoiceSecond = voiceSecond;
    }

    private bool mAutoEnd = true;
    public bool IsAutoEnd
    {
        get { return mAutoEnd; }
        set { mAutoEnd = value; }
    }

    private string mVoiceUrl = string.Empty;
    public string VoiceUrl
    {
        get { return mVoiceUrl; }
    }

    public float VoiceSecond
    {
        get { return mVoiceSecond; }
    }
}
