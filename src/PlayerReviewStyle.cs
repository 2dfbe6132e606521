/*
 * Loads an idle clip and a set of loop clips supplied through Param, then plays a randomly chosen
 * loop clip with the idle clip blended in at full weight. Play releases anything loaded earlier
 * and restarts the LoadAndPlay coroutine. ReleaseAllClip also runs on removal; it stops that
 * coroutine and frees every clip name recorded in m_LoadedClip. m_Loaded keeps RandomStandAni idle
 * until loading has finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;

public class PlayerReviewStyle : PlayerStyle
{
    /// <summary>
    /// Each name is added before its load starts, so clips from an interrupted load are still
    /// released.
    /// </summary>
    List<string> m_LoadedClip = null;
    IAniClipInfo IdleInfo { get; set; }
    IAniClipInfo[] LoopInfos { get; set; }
    float LoopIntervalDuration { get; set; }

    CoroutineHelper m_MainCor = null;

    int m_RandomIndex = 0;
    bool m_Loaded = false;

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Review; }
    }

    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Write-only; it copies the three values that LoadAndPlay reads, so it must be set before
    /// Play.
    /// </summary>
    public IReviewStyleParam Param
    {
        set
        {
            IdleInfo = value.IdleInfo;
            LoopInfos = value.LoopInfos;
            LoopIntervalDuration = value.IntervalDuration;
        }
    }

    public override void RandomStandAni()
    {
        if (m_Loaded && OwnerAni != null && LoopInfos != null && LoopInfos.Length > 0)
        {
            // The upper bound is exclusive, so with three loop clips the index is 0, 1 or 2.
            m_RandomIndex = UnityEngine.Random.Range(0, LoopInfos.Length);
            OwnerAni.CrossFade(LoopInfos[m_RandomIndex].ClipName);
            if (IdleInfo != null)
            {
                OwnerAni.Blend(IdleInfo.ClipName, 1f);
            }
        }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();
        ReleaseAllClip();
    }

    public void Play()
    {
        ReleaseAllClip();
        if (m_MainCor == null)
        {
            // Created once and reused, so each later Play call restarts the same coroutine.
            m_MainCor = new CoroutineHelper(this, LoadAndPlay);
        }
        m_MainCor.StartCoroutine(true);
    }

    void ReleaseAllClip()
    {
        if (m_MainCor != null)
        {
            m_MainCor.StopCoroutine();
        }
        if (m_LoadedClip != null)
        {
            if (OwnerAni != null)
            {
                for (int i = 0; i < m_LoadedClip.Count; i++)
                {
                    OwnerAni.DestroyClip(m_LoadedClip[i]);
                }
            }
            for (int i = 0; i < m_LoadedClip.Count; i++)
            {
                if (string.IsNullOrEmpty(m_LoadedClip[i]))
                {
                    continue;
                }
                AnimationLoader.ReleaseSingleAnimation(m_LoadedClip[i]);
            }
            m_LoadedClip.Clear();
        }
        // Reset so RandomStandAni does nothing until a new load completes.
        m_Loaded = false;
    }

    IEnumerator LoadAndPlay()
    {
        if (OwnerAni == null)
        {
            yield break;
        }

        // The idle clip loads first, and a null IdleInfo is skipped inside LoadAndAddClip.
        IAniClipInfo clipName = IdleInfo;
        IEnumerator itor = LoadAndAddClip(clipName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (LoopInfos != null)
        {
            for (int i = 0; i < LoopInfos.Length; i++)
            {
                if (LoopInfos == null)
                {
                    Debug.LogError("LoopStyleHelper.LoadAni clipsName can not be nulls");
                    continue;
                }

                itor = LoadAndAddClip(LoopInfos[i]);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        m_Loaded = true;
        // Hands the configured interval to the inherited m_IntervalDuration field.
        m_IntervalDuration = LoopIntervalDuration;
        if (LoopInfos != null && LoopInfos.Length > 0)
        {
            RandomStandAni();
        }
        else if (IdleInfo != null)
        {
            // With no loop clips, only the idle clip is blended in.
            OwnerAni.Blend(IdleInfo.ClipName, 1f);
        }
    }

    IEnumerator LoadAndAddClip(IAniClipInfo clipInfo)
    {
        if (clipInfo == null)
        {       
            yield break;
        }

        if (OwnerAni == null)
        {
            yield break;
        }

        string clipName = clipInfo.ClipName;
        if (string.IsNullOrEmpty(clipName))
        {
            yield break;
        }

        if (m_LoadedClip == null)
        {
            m_LoadedClip = new List<string>();
        }

        // A name shared by the idle clip and a loop clip is recorded only once.
        if (!m_LoadedClip.Contains(clipName))
        {
            m_LoadedClip.Add(clipName);
        }

        IEnumerator itor = AnimationLoader.LoadSingleAnimation(clipName);

        while (itor.MoveNext())
        {
            yield return null;
        }

        // Checked again because the owner's animation may be gone after the frames spent loading.
        if (OwnerAni == null)
        {
            Debug.LogError("PlayerReviewStyle.LoadAndAddClip OwnerAni can not be null");
            yield break;
        }

        OwnerAni.AddClip(AnimationLoader.GetAnimationClip(clipName), clipName, clipInfo.AniWrapMode, clipInfo.Layer, clipInfo.Weight);  
    }
}
