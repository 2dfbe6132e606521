/*
 * Controls a player's animations in the world style: the plain or transformation stand, the
 * dress-up clips played while changing clothes, the curtain loop, couple face and entrance clips,
 * and extra jewelry clips picked at random while standing. Clips are added to OwnerAni under fixed
 * names and loaded through AnimationLoader coroutines that are drained one frame per step.
 * BeRemoved destroys them by name and also releases the transformation and jewelry animations. A
 * clip name kept in m_aniName by PrepareSingleAnition or RandomStandAni decides, together with
 * m_nCount, how OnDressUp reacts to a clothing change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Loader;
using UnityEngine;

public class PlayerWorldStyle : PlayerStyle
{
    #region 常规
    /// <summary>
    /// Counts clothing changes that arrive while a prepared clip is pending in m_aniName;
    /// PrepareSingleAnition resets it to 0.
    /// </summary>
    private int m_nCount;
    /// <summary>
    /// Names of couple entrance clips added by PrepareCoupleAnimation(bool, ...); BeRemoved
    /// destroys each one and sets the list back to null.
    /// </summary>
    private List<string> m_aniList;
    /// <summary>
    /// State of the curtain clip, kept so OnInCurtain and OnOutCurtain can switch its wrap mode
    /// between Loop and Once.
    /// </summary>
    private AnimationState mCurtainAniState;
    /// <summary>
    /// Name of the clip prepared by PrepareSingleAnition or picked by RandomStandAni; OnDressUp
    /// treats an empty or null value as "nothing prepared".
    /// </summary>
    private string m_aniName = string.Empty;
    /// <summary>
    /// Jewelry clip names loaded by LoadShiningJewelryAni; RandomStandAni picks from them and
    /// ReleaseShiningJewelryAni releases and clears them.
    /// </summary>
    private List<string> mStandAniList = new List<string>();

    /// <summary>
    /// Clip names used both when adding clips and when destroying them in BeRemoved, so each pair
    /// must stay equal.
    /// </summary>
    private string Dress
    {
        get { return "Dress"; }
    }

    private string DressBehind
    {
        get { return "DressBehind" ; }
    }

    private string CoupleAni
    {
        get { return "CoupleAni"; }
    }

    private string DressCurtain
    {
        get { return "DressCurtain"; }
    }

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.World; }
    }

    public override bool NeedChatBubble
    {
        get { return false; }
    }

    protected override bool IsExistAni
    {
        get { return AnimationLoader.WorldAniExist; }
    }
    #endregion

    #region Unity
    protected override float WaitTime
    {
        get
        {
            // OnBodyCreated copies this into m_IntervalDuration, so the dress-up timing in
            // OnDressUp is measured against 5 seconds.
            return 5.0f;
        }
    }
    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void AddWalkAnimation()
    {
        if (IsExistAni && OwnerAni != null)
        {
            // The transformation idle is skipped while the mall UI is showing, and the plain
            // sex-based stand loop is used instead.
            bool isNeedTransIdleAni = IsNeedTransIdleAni && !UIMgr.IsUIShowing(UIFlag.ui_mall);
            if (isNeedTransIdleAni)
            {
                if (OwnerPlayer.RoleAttr.TransformID != 0)
                {
                    // The coroutine is started by its string name, so renaming
                    // AddTransformStandAni breaks this call without a compile error.
                    StartCoroutine("AddTransformStandAni");
                }
                else
                {
                    UseTransformAnimation();
                }
            }
            else
            {
                OwnerAni.AddClip(GetAniClipBySex(AniMoveState.Stand), AniMoveState.Stand, WrapMode.Loop);
                OwnerAni.CrossFade(AniMoveState.Stand);
            }
        }
    }

    IEnumerator AddTransformStandAni()
    {
        // A null name means the current TransformID has no world stand clip; the routine then ends
        // without adding anything.
        string ani = GetTransformStandAni();
        if (ani != null)
        {
            IEnumerator itor = AnimationLoader.LoadSingleAnimation(ani);
            while (itor.MoveNext())
            {
                yield return null;
            }

            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(ani), AniMoveState.Stand, WrapMode.Loop);
            OwnerAni.CrossFade(AniMoveState.Stand);
        }
    }

    string GetTransformStandAni()
    {
        string ani = null;

        ClothEffectAniInfo info = PrideLor.Client.Data.StaticData.TransfomrInfoMgr.GetClothEffectAniInfoByClothEffectTransformID(OwnerPlayer.RoleAttr.TransformID);
        if (info != null)
        {
            ani = info.GetWorldStand(OwnerPlayer.RoleAttr.IsBoy);
        }
        return ani;
    }

    void ReleaseTransformAni()
    {
        // The name is recomputed from the current TransformID, so this releases the clip loaded by
        // AddTransformStandAni only while that ID is unchanged.
        string ani = GetTransformStandAni();
        if (ani != null)
        {
            AnimationLoader.ReleaseSingleAnimation(ani);
        }
    }

    /// <summary>
    /// 移除行走动画
    /// </summary>
    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();
        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(AniMoveState.Stand);
        }
    }

    public override void OnBodyCreated()
    {
        // The interval counter is reset before the base class runs, so a freshly created body
        // starts its wait from zero.
        m_Interval = 0f;
        m_IntervalDuration = WaitTime;
        base.OnBodyCreated();
    }

    /// <summary>
    /// 准备动画
    /// </summary>
    protected override void InitAnimation()
    {
        if (AnimationLoader.WorldAniExist && OwnerAni != null)
        {
            // Dress and DressBehind play once on layer 2; the curtain clip is kept as a state so
            // its wrap mode can be changed later.
            OwnerAni.AddClip(GetAniClipBySex(Dress), Dress, WrapMode.Once, 2, 0f);                                                                                                // 衣服配饰换上或下的动作
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBehind), DressBehind, WrapMode.Once, 2, 0f);                                             // 衣服配饰换上或下时后面的动作
            mCurtainAniState = OwnerAni.AddClip(GetAniClipBySex(DressCurtain), DressCurtain, WrapMode.Loop, 2);                                                                             // 装扮秀结束后换上的动作
        }
    }

    /// <summary>
    /// 在装扮阶段换装时进行播放
    /// </summary>
    void OnDressUp(ItemCloth_Type type)
    {
        if(!HasVehicle)
        {
            if (OwnerPlayer != null && OwnerPlayer.BodyCreated && OwnerAni != null)
            {
                string audioName = string.Empty;
                // Wing and hip items play the DressBehind clip and clear any prepared clip, so the
                // prepared animation is dropped for these items.
                if (type == ItemCloth_Type.ItemCloth_Type_Wing || type == ItemCloth_Type.ItemCloth_Type_Hip)
                {
                    audioName = DressBehind;
                    m_aniName = null;//如果有配饰就不播放动作
                }
                else
                {
                    // With a prepared clip pending, no dress clip plays; the change is only
                    // counted and handled in the timing branch below.
                    if (!string.IsNullOrEmpty(m_aniName))
                    {
                        m_nCount++;
                    }
                    else
                    {
                        audioName = Dress;
                        m_aniName = null;
                    }
                }

                if (!string.IsNullOrEmpty(audioName))
                {
                    // This calls the base class version, not the PlaySingleAnimation declared
                    // further down in this class.
                    base.PlaySingleAnimation(audioName);
                }
                else
                {
                    RecyclePlayingEffect();
                    // With WaitTime 5.0 the interval becomes 4.7; once m_nCount reaches 2, for
                    // example when clothes and an accessory are put on together, it is set to the
                    // full 5.0.
                    m_Interval = m_IntervalDuration - 0.3f;//与动作保持协调一致
                    if (m_nCount >= 2)//衣服和配饰同时穿上的处理
                    {
                        m_Interval = m_IntervalDuration;
                    }
                }
            }
            else
            {
                Debug.LogWarning("Player has not been created. Waiting...");
            }
        }
    }

    /// <summary>
    /// 装扮阶段装扮秀结束
    /// </summary>
    void OnInCurtain()
    {
        if(!HasVehicle)
        {
            if (OwnerPlayer != null && OwnerPlayer.BodyCreated && OwnerAni != null)
            {
                if (mCurtainAniState != null)
                {
                    // Looping is switched on again here because OnOutCurtain sets it to Once.
                    mCurtainAniState.wrapMode = WrapMode.Loop;
                    if (OwnerAni.GetClip(DressCurtain) != null)
                    {
                        OwnerAni.CrossFade(DressCurtain);
                    }
                }
            }
            else
            {
                Debug.LogWarning("Player has not been created. Waiting...");
            }
        }
    }

    /// <summary>
    /// 装扮阶段播放站立动作
    /// </summary>
    void OnOutCurtain()
    {
        if (OwnerPlayer != null && OwnerPlayer.BodyCreated && OwnerAni != null)
        {
            if (mCurtainAniState != null)
            {
                // Setting the curtain clip to Once lets it run out instead of looping on, while
                // the crossfade moves the player to Stand.
                mCurtainAniState.wrapMode = WrapMode.Once;
            }

            if (OwnerAni.GetClip(AniMoveState.Stand) != null)
            {
		        OwnerAni.CrossFade(AniMoveState.Stand);
            }
	    }
        else
        {
            Debug.LogWarning("Player has not been created. Waiting...");
        }
    }

    /// <summary>
    /// 重新站着
    /// </summary>
    public override void ReAwake()
    {
        if (OwnerPlayer != null && OwnerPlayer.BodyCreated && OwnerAni != null)
        {
            // Crossfades only when a Stand clip has been added, so calling this before
            // AddWalkAnimation has no effect.
            if (OwnerAni.GetClip(AniMoveState.Stand.ToString()) != null)
            {
                OwnerAni.CrossFade(AniMoveState.Stand);
            }
        }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();

        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(Dress);                // 衣服配饰换上或下的动作
            OwnerAni.DestroyClip(DressBehind);          // 衣服配饰换上或下时后面的动作
            OwnerAni.DestroyClip(CoupleAni);            // 装扮秀情侣脸部动作
            OwnerAni.DestroyClip(DressCurtain);         // 装扮秀结束后换上的动作

            if (m_aniList != null)
            {
                for (int i = 0; i < m_aniList.Count; i++)
                {
                    OwnerAni.DestroyClip(m_aniList[i]); // 舞王情侣出场动作
                }
                m_aniList = null;
            }
        }
        // Transformation and jewelry clips are released even when OwnerAni is null, because they
        // are held by AnimationLoader.
        ReleaseTransformAni();
        ReleaseShiningJewelryAni();
    }

    /// <summary>
    /// 准备情侣的表情动作
    /// </summary>
    public IEnumerator PrepareCoupleAnimation(string aniName)
    {
        // 加载情侣的表情动画
        var itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // 创建脸部表情的动画
        if (OwnerAni != null)
        {
            // The face clip goes on layer 4 under the fixed CoupleAni name, which
            // PlayCoupleFaceAni later plays or stops; it must be prepared first.
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), CoupleAni, WrapMode.Loop, 4);
        }
    }

    /// <summary>
    /// 播放情侣的表情动作
    /// </summary>
    /// <param name="play">是否播放表情动画</param>
    public void PlayCoupleFaceAni(bool play)
    {
        if (OwnerAni != null)
	    {
            if (play)
            {
                OwnerAni.CrossFade(CoupleAni);
            }
            else
            {
                OwnerAni.Stop(CoupleAni);
            }
	    }
        else
        {
            Debug.Log("Play Couple Face Animation Error: OwnerAni is null");
        }
    }

    /// <summary>
    /// 准备情侣的特殊动作
    /// </summary>
    public IEnumerator PrepareCoupleAnimation(bool isBoy, GameObject go, List<string> aniList)
    {
        // Calling BeRemoved first clears every previously added world clip and releases jewelry
        // and transformation clips before the new list is stored.
        BeRemoved();
        m_aniList = aniList;
        // 播放动画时候能找到初始化播放的AniEventNoticer
        CAniEventNoticer aniNotice = OwnerPlayer.RoleBody.GetComponent<CAniEventNoticer>();
        if (aniNotice == null)
        {
            aniNotice = OwnerPlayer.RoleBody.AddComponent<CAniEventNoticer>();
        }

        if (OwnerAni != null)
        {
            // Clips are loaded only when the noticer binds to OwnerAni and the target object; if
            // binding fails, nothing is loaded.
            if (aniNotice.Bind(OwnerAni, go) && m_aniList != null)
            {
                string aniName = string.Empty;
                for (int i = 0; i < m_aniList.Count; i++)
                {
                    aniName = m_aniList[i];
                    var itor = AnimationLoader.LoadSingleAnimation(aniName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    // OwnerAni is checked again because loading spans frames, and the owner may be
                    // gone by the time a clip finishes.
                    if (OwnerAni != null)
                    {
                        AnimationState aniClip = OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName,
                                                                  WrapMode.ClampForever, 3, 1f, 0.5f);
                        if (aniClip != null && isBoy && aniNotice != null)
                        {
                            AnimationEvent aniEvent = new AnimationEvent();
                            // The event fires 0.1 s before the clip ends; a 2.0 s clip triggers it
                            // at 1.9 s. It is added only for the boy, and the function name must
                            // match the receiver's method exactly.
                            aniEvent.time = aniClip.length - 0.1f;
                            aniEvent.functionName = "PlayAinmationEvent";
                            aniNotice.AddAniEvent(aniName,aniEvent);
                        }
                    } 
                }
            }
	    }
        else
        {
            Debug.LogError("PlayerWorldStyle PrepareCoupleAnimation failed. OwnerAni can not be null.");
        }
    }

    public void PlaySingleAnimation(string aniName)
    {
        if (OwnerAni != null)
	    {
            // Rewinding first makes the clip restart from its beginning even if it is already
            // playing.
            OwnerAni.Rewind(aniName);
            OwnerAni.CrossFade(aniName);
	    }
        else
        {
            Debug.Log("Play Single Animation Error: OwnerAni is null");
        }
    }
    
    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    /// <summary>
    /// 播放随机站其他的动作
    /// </summary>
    public override void RandomStandAni()
    {
        if (mStandAniList != null && mStandAniList.Count > 0)
        {
            // Range with int arguments excludes the upper bound, so every list index can be
            // picked; with 3 jewelry clips, nRandom is 0, 1 or 2.
            int nRandom = UnityEngine.Random.Range(0, mStandAniList.Count);
            m_aniName = mStandAniList[nRandom];
        }
        // When no jewelry clips exist, the clip prepared by PrepareSingleAnition is replayed
        // instead.
        if (!string.IsNullOrEmpty(m_aniName))
        {
            PlayAnimationEndBlendToStand(m_aniName);
        }
    }

    #endregion

    #region new add

    public override void RefreshVIPAnimation()
    {
        if (AnimationLoader.WorldAniExist)
        {            
            // Existing world clips are destroyed only when world animations exist, and then
            // re-added by InitAnimation.
            BeRemoved();  
        }        
        InitAnimation();
        ChangeMoveAnimation();

        base.RefreshVIPAnimation();
    }

    public IEnumerator PrepareSingleAnition(string clipName, WrapMode wrapMode, int layer)
    {
        m_nCount = 0;
        // The name is stored even when empty, which tells OnDressUp that no clip is prepared.
        m_aniName = clipName;
        if (!string.IsNullOrEmpty(clipName))
        {
            var itor = AddSingleAnimation(clipName, wrapMode, layer);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    public IEnumerator LoadShiningJewelryAni()
    {
        List<string> aniList = GetShiningJewelryAniList();
        var itor = LoadShiningJewelryAni(aniList);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public IEnumerator LoadShiningJewelryAni(List<string> aniList)
    {
        if (aniList != null)
        {
            for (int i = 0; i < aniList.Count; i++)
            {
                var itor = AddSingleAnimation(aniList[i], WrapMode.Once, 2);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            // Names are appended only after every clip has loaded; calling this twice with the
            // same list adds duplicate entries.
            mStandAniList.AddRange(aniList);
        }
    }

    void ReleaseShiningJewelryAni()
    {
        if (mStandAniList != null)
        {
            // Each loaded jewelry clip is released, and the list is then cleared so RandomStandAni
            // no longer picks any of them.
            for (int i = 0; i < mStandAniList.Count; i++)
            {
                ReleaseSingleExtraAni(mStandAniList[i]);
            }
            mStandAniList.Clear();
        }
    }
    #endregion
}
