/*
 * A player appearance that plays idle clips picked at random, optional per-clip effects, transform
 * clips and couple clips. Coroutines load the clips. Some of them add clip names to
 * m_StandAniList, the pool that RandomStandAni draws from. PrepareAnimationWithEffect registers an
 * effect name in m_EffectDic and links it to a clip in m_AniClipEffectDic. PlayAnimationWithEffect
 * spawns effect instances only for names registered this way and stores each instance in
 * m_EffectDic. BeRemoved, which ReAwake also calls, destroys these instances, releases the loaded
 * effects, clears both maps and the pool, and resets the temporary fields.
 */
#region 命名空间
using UnityEngine;
using System.Collections;
using PrideLor.Client.Loader;
	using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role.StyleComponent;
using PrideLor.Client.Logic.Role;
using System.Collections.Generic;
	
#endregion

/// <summary>
/// 玩家互动形象
/// </summary>
public class PlayerInteractionStyle:PlayerStyle
{
    #region 属性重载
	public override PlayerStyleType StyleType {
		get {
			return PlayerStyleType.Interaction;
		}
	}

    protected override float WaitTime
    {
        get
        {
            return 2.0F;
        }
    }
    #endregion

    #region 接口事件
    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void ReAwake()
    {
        // Re-awakening clears all clips, effects and pools instead of reinitialising, so they have
        // to be loaded again afterwards.
        BeRemoved();
    }

    public override void BeRemoved()
    {
        base.BeRemoved();

        if (null != m_CoupleAniComponent)
        {
            m_CoupleAniComponent.ReleaseCoupleAnimation();
        }

        // Fired after the couple animation has been released and before the effects are torn down.
        if (ChangeStyleEvent != null)
        {
            ChangeStyleEvent();
        }

        if (null != m_EffectDic)
        {
            List<string> keyArray = new List<string>(m_EffectDic.Keys);
            string k = string.Empty;
            for (int i = 0; i < keyArray.Count; ++i)
            {
                // For each non-empty effect name, any spawned instance is destroyed. The loaded
                // effect is released even when the entry is still null because it was never
                // played.
                k = keyArray[i];
                if (!string.IsNullOrEmpty(k))
                {
                    if (null != m_EffectDic[k])
                        Object.Destroy(m_EffectDic[k]);
                    EffectLoader.ReleaseEffect(k, null);
                }
            }
            // The map is cleared once, after the loop over the copied key list has finished.
            m_EffectDic.Clear();
        }

        if (null != m_AniClipEffectDic)
        {
            m_AniClipEffectDic.Clear();
        }

        if (null != m_StandAniList)
        {
            m_StandAniList.Clear();
        }

        // Clears the cached pick so it no longer points at an effect object that was just
        // destroyed.
        m_TempAniIndex = 0;
        m_TempRandomAniName = null;
        m_TempRandomEffectName = null;
        m_TempRandomEffectObj = null;
        
    }

    protected override void InitAnimation()
    {
        // No clips are added here. The interval is set to WaitTime, which is 2 seconds, and the
        // counter restarts at zero.
        m_IntervalDuration = WaitTime;
        m_Interval = 0f;
    }
    #endregion

    #region 运行时变量
    /// <summary>
    /// Maps an effect name to its current spawned instance. The value is null from registration
    /// until the effect is first played.
    /// </summary>
    private Dictionary<string, GameObject> m_EffectDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Maps a clip name to its effect name. Only the first mapping registered for a clip is kept.
    /// </summary>
    private Dictionary<string, string> m_AniClipEffectDic = new Dictionary<string, string>();
    /// <summary>
    /// The pool for random idle picks. Add does not check for duplicates, so a clip added twice is
    /// picked twice as often.
    /// </summary>
    private List<string> m_StandAniList = new List<string>();

    private int m_TempAniIndex = 0;
    private string m_TempRandomAniName = null;
    private string m_TempRandomEffectName = null;
    private GameObject m_TempRandomEffectObj = null;

    private TransformAnimationComponent m_TransformConponent;
    private CoupleAnimationComponent m_CoupleAniComponent;
    #endregion

    #region 动作播放方法
    /// <summary>
    /// 随机一个动画
    /// </summary>
    public override void RandomStandAni()
    {
        if (m_StandAniList.Count > 0)
        {
            // The integer overload of Random.Range excludes the upper bound, so a pool of 3 clips
            // gives an index from 0 to 2.
            m_TempAniIndex = Random.Range(0, m_StandAniList.Count);
            m_TempRandomAniName = m_StandAniList[m_TempAniIndex];
            if (!string.IsNullOrEmpty(m_TempRandomAniName))
            {
                PlayAnimationEndBlendToStand(m_TempRandomAniName);

                if (m_AniClipEffectDic.ContainsKey(m_TempRandomAniName))
                {
                    m_TempRandomEffectName = m_AniClipEffectDic[m_TempRandomAniName];
                    if (!string.IsNullOrEmpty(m_TempRandomEffectName))
                    {
                        // Looks up the instance by the effect name linked to the chosen clip. The
                        // instance is null if that effect has not been played yet.
                        m_TempRandomEffectObj = m_EffectDic[m_TempRandomEffectName];
                        if (null != m_TempRandomEffectObj)
                        {
                            // Turning the existing instance off and then on restarts it; no new
                            // instance is created.
                            UIUtils.SetActive(m_TempRandomEffectObj, false);
                            UIUtils.SetActive(m_TempRandomEffectObj, true);
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 动作加载和初始化

    public IEnumerator PrepareDynamicAnimation(string clipName)
    {
        // Loaded once on the IdleSecond layer. The clip is not added to the random pool.
        IEnumerator itor = AddSingleAnimation(clipName, WrapMode.Once, (int)PlayerAniLayer.IdleSecond);
        while (itor.MoveNext())
            yield return null;
    }

    public IEnumerator LoadTransformAni(bool isNeedRandom)
    {
        IEnumerator itor = null;
        m_TransformConponent = new TransformAnimationComponent();
        itor = m_TransformConponent.OnLoadAni(OwnerPlayer, this, (clipList) =>
        {
            // The clips that the transform component reports are added to the pool only when
            // random play was requested.
            if (isNeedRandom)
            {
                m_StandAniList.AddRange(clipList);
            }
        });
        while (itor.MoveNext())
            yield return null;
    }

    /// <summary>
    /// 读取动作
    /// </summary>
    /// <param name="clipName">动作名称</param>
    /// <param name="wrapMode">包裹模式</param>
    /// <param name="isNeedRandom">是否需要随机播放</param>
    public IEnumerator LoadAnimation(string clipName, string newName, WrapMode wrapMode, bool isNeedRandom)
    {
        // When IsNeedTransIdleAni is true, nothing is loaded and nothing is added to the pool.
        if (!IsNeedTransIdleAni)
        {
            IEnumerator itor = null;
            itor = AddSingleAnimation(clipName, newName, wrapMode, (int)PlayerAniLayer.IdleSecond);
            while (itor.MoveNext())
                yield return null;
            if (isNeedRandom)
            {
                // The pool receives clipName, not newName, even though the clip was added under
                // both names.
                m_StandAniList.Add(clipName);
            }
        }
    }

    public IEnumerator LoadAnimations(List<string> clipNames, WrapMode wrapMode, bool isNeedRandom, Callback finished)
    {
        IEnumerator itor = null;
        if (null != clipNames)
        {
            for (int i = 0; i < clipNames.Count; i++)
            {
                itor = AddSingleAnimation(clipNames[i], wrapMode, (int)PlayerAniLayer.IdleSecond);
                while (itor.MoveNext())
                    yield return null;
            }
        }
        // The pool is extended only after every clip has loaded, then the finished callback is
        // invoked.
        if (isNeedRandom && null != clipNames)
        {
            // Every clip in the list is added to the pool, including any duplicates.
            m_StandAniList.AddRange(clipNames);
        }
        if (null != finished)
        {
            finished();
        }
    }

    public IEnumerator PrepareCoupleAnimation(bool isBoy, IPlayerCoupleAni ipc,List<string> aniList)
    {
        IEnumerator itor = null;
        if (null == m_CoupleAniComponent)
        {
            // Created once and reused on later calls; BeRemoved releases its animation but keeps
            // the instance.
            m_CoupleAniComponent = new CoupleAnimationComponent();
        }
        itor = m_CoupleAniComponent.PrepareCoupleAnimation(isBoy, OwnerPlayer, ipc,aniList);
        while (itor.MoveNext())
            yield return null;
    }

    /// <summary>
    /// 读取动作和特效
    /// </summary>
    /// <param name="clipName">动作名称</param>
    /// <param name="effectName">特效资源名称</param>
    /// <param name="isNeedRandom">是否是随机动作</param>
    public IEnumerator PrepareAnimationWithEffect(string clipName, string effectName, bool isNeedRandom)
    {
        // Registering the effect name here with a null instance lets PlayAnimationWithEffect spawn
        // the effect later. Registration and pool entry both happen before anything is loaded.
        if (!string.IsNullOrEmpty(effectName) && (!m_EffectDic.ContainsKey(effectName)))
        {
            m_EffectDic.Add(effectName, null);
        }
        if (isNeedRandom)
        {
            m_StandAniList.Add(clipName);
        }
        if (!m_AniClipEffectDic.ContainsKey(clipName))
        {
            m_AniClipEffectDic.Add(clipName, effectName);
        }

        IEnumerator itor = AddSingleAnimation(clipName, WrapMode.Once, (int)PlayerAniLayer.IdleSecond);
        while (itor.MoveNext())
            yield return null;

        if (!string.IsNullOrEmpty(effectName))
        {
            // The effect resource is loaded only after the clip has finished loading.
            itor = EffectLoader.LoadEffectSync(effectName);
            while (itor.MoveNext())
                yield return null;
        }
    }
    #endregion

    #region 动作特效播放
    public void PlayAnimationWithEffect(string clipName, string effectName)
    {
        // By default the clip blends back to the stand animation when it ends.
        PlayAnimationWithEffect(clipName, effectName, true);
    }

    /// <summary>
    /// 播放动作和特效
    /// </summary>
    /// <param name="clipName">动作片段名称</param>
    /// <param name="effectName">特效名称</param>
    /// <param name="needBlend2Stand">是否需要淡入到待机动作</param>
    public void PlayAnimationWithEffect(string clipName, string effectName,bool needBlend2Stand)
    {
        //播放动作
        if (needBlend2Stand)
        {
            PlayAnimationEndBlendToStand(clipName);
        }
        else
        {
            PlaySingleAnimation(clipName);            
        }
        //播放特效
        if (null != OwnerPlayer && !string.IsNullOrEmpty(effectName) && m_EffectDic.ContainsKey(effectName))
        {
            GameObject obj = EffectLoader.GetEffectSource(effectName);
            if (null != obj)
            {
                // The previous instance is destroyed before it is replaced, which keeps at most
                // one live instance per effect name.
                if (null != m_EffectDic[effectName])
                    Object.Destroy(m_EffectDic[effectName]);
                obj = Object.Instantiate(obj) as GameObject;
                m_EffectDic[effectName] = obj;
                // The instance takes the owner's render layer and is parented to the owner's
                // transform, so it follows the player.
                CommonFunc.SetLayer(obj, OwnerPlayer.m_CurrentPlayerLayer);
                UIUtils.SetParents(obj.transform, OwnerPlayer.cachedTransform);
                UIUtils.SetActive(obj, false);
                UIUtils.SetActive(obj, true);
            }
        }
    }
    #endregion
}
