/*
 * Drives a child model's animations. PrepareChildStyle picks the state types for a stage and
 * builds per-state tables of animation names and play infos from static data for the child's
 * gender. It then starts a coroutine that loads all of those animations, adds them as clips to an
 * AnimationCell and starts playback. Until loading finishes Update does nothing; after that,
 * OnUpdate runs a timer that steps through the current state's clips according to its play mode
 * (loop, random once or queue once). ChangeChildStyleState switches state and restarts the
 * sequence, falling back to the DAIJI standby clip when a state has no data. BeRemoved stops
 * loading and destroys and releases every clip.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Child;
using PrideLor.Client.Loader;
using UnityEngine;

/// <summary>
/// 孩子的动作样式类，包括动作类型，切换动作，处理动作列表等等
/// </summary>
public class ChildStyle : MonoBehaviour
{
    /// <summary>
    /// 表情数据对应Dictionary，用表情ID来找对应的数据
    /// </summary>
    private Dictionary<uint, ChildAniList> m_ChildStateAniDic = null;
    /// <summary>
    /// 当前类型动作的类型列表
    /// </summary>
    private List<ChildStateType> m_CurTypeList;
    /// <summary>
    /// 当前类型
    /// </summary>
    private ChildStateType m_CurrentType = ChildStateType.Stand;
    //动画名字字典
    private Dictionary<ChildStateType, List<string>> m_AninameDic = new Dictionary<ChildStateType, List<string>>();
    /// <summary>
    /// 性别
    /// </summary>
    private bool m_IsBoy;
    /// <summary>
    /// 动画节点对象AnimationCell
    /// </summary>
    private AnimationCell m_CurrentAniCell;
    /// <summary>
    /// Movie播放协同管理类
    /// </summary>
    private CoroutineHelper m_ChildAniCoroutine;
    /// <summary>
    /// Shared by both once modes. It is reset with a clip's length and a callback that cross-fades
    /// to the standby clip, and OnUpdate ticks it with the frame time while IsStart is set.
    /// </summary>
    private CountDownStruct m_CountDownStruct = new CountDownStruct();
    /// <summary>
    /// 动画播放方式管理
    /// </summary>
    private ChildAnimationMode m_CurplayMode = ChildAnimationMode.QueueOnce;
    /// <summary>
    /// 当前播放动画
    /// </summary>
    List<string> m_CurAniList = new List<string>();
    /// <summary>
    /// 动作准备完毕标识
    /// </summary>
    private bool m_IsCompletePre;
    /// <summary>
    /// 动作播放信息字典
    /// </summary>
    private Dictionary<ChildStateType, List<PlayAnimationInfo>> m_PlayInfoDic;
    /// <summary>
    /// 当前索引
    /// </summary>
    private int m_CurIndex;
    /// <summary>
    /// 单次队列模式播放索引
    /// </summary>
    private int m_OncePlayIndex = 0;
    /// <summary>
    /// 间隔时间累积
    /// </summary>
    private float m_Interval;
    /// <summary>
    /// 间隔累积时间
    /// </summary>
    private float m_IntervalDuration;
    /// <summary>
    /// 待机动作名字
    /// </summary>
    public string ChildStand
    {
        get { return "DAIJI"; }
    }
    public AnimationCell CurrentAniCell
    {
        get { return m_CurrentAniCell; }
    }
    /// <summary>
    /// 当前动作类型
    /// </summary>
    public ChildStateType CurrentType
    {
        get { return m_CurrentType; }
        set { m_CurrentType = value; }
    }
    /// <summary>
    /// 动作资源加载管理类
    /// </summary>
    private CoroutineHelper ChildAniCoroutine
    {
        get
        {
            if (m_ChildAniCoroutine == null)
            {
                // Created on first use and bound to PrepareChildAni, so StartCoroutine runs the
                // loading routine and RemoveChildAnimation can stop it. The helper is also created
                // here when removal is the first thing to touch it.
                m_ChildAniCoroutine = new CoroutineHelper(this, PrepareChildAni);
            }

            return m_ChildAniCoroutine;
        }
    }
    /// <summary>
    /// 各状态对应的动作数据
    /// </summary>
    public Dictionary<uint, ChildAniList> ChildStateAniDic
    {
        get
        {
            if (m_ChildStateAniDic == null)
            {
                // Filled from the static child data on the first read. PlayChildAnimation and
                // GetWaitTime read the backing field directly, so they depend on this getter
                // having run already, which GetAniList does for each state during InitAniData.
                m_ChildStateAniDic = StaticData.ChildDataMgr.StateAniListDic;
            }

            return m_ChildStateAniDic;
        }
    }
    #region Public Methods
    /// <summary>
    /// 获得指定类型的动作
    /// </summary>
    /// <returns></returns>
    public ChildAniList GetAniList(uint state)
    {
        ChildAniList aniList = null;
        // A state ID with no configured data returns null, and InitAniData then gives that state
        // no animations.
        if (ChildStateAniDic.ContainsKey(state))
        {
            aniList = ChildStateAniDic[state];
        }
        return aniList;
    }

    void Update()
    {
        // Blocks all per-frame work until PrepareChildAni has loaded the clips and set the flag.
        if (m_IsCompletePre)
        {
            OnUpdate();
        }
    }
    /// <summary>
    /// 模拟Update的函数
    /// </summary>
    public void OnUpdate()
    {
        if (m_CountDownStruct.IsStart)
        {
            m_CountDownStruct.OnUpdate(Time.deltaTime);
        }
        if (m_IsCompletePre)
        {
            m_Interval += Time.deltaTime;
            // Example: a 1.5-second clip with a gap of 2 sets the duration to 3.5. Once the
            // accumulated frame time reaches it, the overshoot is kept by subtracting instead of
            // zeroing, and the next clip is chosen.
            if (m_Interval >= m_IntervalDuration)
            {
                m_Interval -= m_IntervalDuration;
                //累积时间满后则索引递增
                m_CurIndex++;
                // An index past the list length restarts at 0. An index equal to the length is
                // handled by PlayAniByLoop, which resets it and plays the first clip.
                if (m_CurAniList != null && m_CurIndex > m_CurAniList.Count)
                {
                    m_CurIndex = 0;
                }
                // The queue index stops growing at the list length, so after every clip has played
                // PlayAniByQueueOnce finds nothing to play and the child stays on standby.
                if (m_CurAniList != null && m_OncePlayIndex < m_CurAniList.Count)
                {
                    m_OncePlayIndex++;
                }
                PlayChildAnimation();
            }
        }
    }
    /// <summary>
    /// 切换孩子动作状态
    /// </summary>
    /// <param name="type"></param>
    public void ChangeChildStyleState(ChildStateType type)
    {
        if (m_CurrentType != type)//只有切换的状态和上个状态不一样时才起作用
        {
            // Types outside the current stage's list are ignored, so only a state with prepared
            // data can become current. The timers and both indexes are zeroed so the new state
            // starts at its first clip.
            if (m_CurTypeList != null && m_CurTypeList.Contains(type))
            {
                m_CurrentType = type;
                m_CurIndex = 0;
                m_Interval = 0;
                m_IntervalDuration = 0;
                m_OncePlayIndex = 0;
                PlayChildAnimation();
            }
        }
    }
    #endregion
    #region Private Methods
    /// <summary>
    /// 初始化孩子的样式
    /// </summary>
    public void PrepareChildStyle(ChildStageState state, ChildStateType curType, bool isBoy, GameObject targetObj)
    {
        m_OncePlayIndex = 0;
        // Cleared so that Update stays idle until the new set of clips has loaded.
        m_IsCompletePre = false;
        CurrentType = curType;
        m_CurTypeList = GetStateListByStage(state);
        m_IsBoy = isBoy;
        m_CurrentAniCell = new AnimationCell(targetObj);
        // Must run before the coroutine starts, because PrepareChildAni reads the name table that
        // this call fills.
        InitAniData(state);
        ChildAniCoroutine.StartCoroutine(true);
    }
    /// <summary>
    /// 初始化动画数据
    /// </summary>
    private void InitAniData(ChildStageState state)
    {
        List<ChildStateType> stateTypes = GetStateListByStage(state);
        if (stateTypes == null)
            return;
        m_PlayInfoDic = new Dictionary<ChildStateType, List<PlayAnimationInfo>>();
        for (int i = 0; i < stateTypes.Count; i++)
        {
            // The state enum is narrowed to a byte and used as the static data key, the same
            // conversion PlayChildAnimation and GetWaitTime use.
            ChildAniList aniList = GetAniList((byte)stateTypes[i]);
            List<uint> asysnIDList = new List<uint>();
            // A state with no configured data keeps an empty ID list and so still gets empty table
            // entries. Only a null gender list skips the state.
            if (aniList != null)
            {
                asysnIDList = m_IsBoy ? aniList.BoyAniList : aniList.GrilAniList;
            }
            if (asysnIDList == null)
                continue;
            List<PlayAnimationInfo> infoList = new List<PlayAnimationInfo>();
            List<string> AsyncNames = new List<string>();
            for (int j = 0; j < asysnIDList.Count; j++)
            {
                PlayAnimationInfo info = StaticData.ResDataMgr.GetAniInfoByID(asysnIDList[j]);
                // IDs without resource info are dropped from both lists together, which keeps
                // names and play infos aligned.
                if (info != null)
                {
                    AsyncNames.Add(info.AnimationName);
                    infoList.Add(info);
                }
            }
            // Add throws if a state type is already present, so the name table must be empty when
            // this runs; RemoveChildAnimation clears it.
            m_AninameDic.Add(stateTypes[i], AsyncNames);
            m_PlayInfoDic.Add(stateTypes[i], infoList);
        }
    }
    /// <summary>
    /// 准备孩子动画资源
    /// </summary>
    /// <returns></returns>
    private IEnumerator PrepareChildAni()
    {
        List<string> tempNmae = new List<string>();
        // Names from every state are gathered so that all of the stage's animations load in one
        // pass.
        foreach (var type in m_AninameDic.Keys)
        {
            tempNmae.AddRange(m_AninameDic[type]);
        }
        IEnumerator itor = AnimationLoader.LoadChildAnimation(tempNmae);
        // Advances the loader one MoveNext per frame and yields null each time, spreading the
        // loading across frames.
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Set before the clips are added and played, so Update starts driving the timers from the
        // next frame.
        m_IsCompletePre = true;
        AddAniClip();
        PlayChildAnimation();
    }
    /// <summary>
    /// 将动画添加至动画节点对象
    /// </summary>
    private void AddAniClip()
    {
        if (m_CurrentAniCell != null)
        {
            if (m_PlayInfoDic == null)
                return;
            List<PlayAnimationInfo> tempList = new List<PlayAnimationInfo>();
            foreach (var type in m_PlayInfoDic.Keys)
            {
                tempList.AddRange(m_PlayInfoDic[type]);
            }
            for (int i = 0; i < tempList.Count; i++)
            {
                PlayAnimationInfo info = tempList[i];
                // Each info's PlayMode is cast to a Unity WrapMode and its Layer and Weight are
                // passed along. Each clip is registered under the name that the play methods later
                // look up.
                m_CurrentAniCell.AddClip(AnimationLoader.GetAnimationClip(info.AnimationName), info.AnimationName,
                    (WrapMode)info.PlayMode, (int)info.Layer, info.Weight);
            }
        }
    }
    /// <summary>
    /// 播放孩子动作
    /// </summary>
    private void PlayChildAnimation()
    {
        // A current type that is not in the stage's list falls back to the standby clip.
        if (m_CurTypeList != null && m_CurTypeList.Contains(m_CurrentType))
        {
            uint stateID = (byte)m_CurrentType;
            if (m_ChildStateAniDic != null && m_ChildStateAniDic.ContainsKey(stateID))
            {
                uint playMode = m_ChildStateAniDic[stateID].m_PlayMode;
                if (m_AninameDic.ContainsKey(m_CurrentType))
                {
                    // The configured play mode number is narrowed to a byte and read as a
                    // ChildAnimationMode. A value that matches no case reaches the default branch
                    // and plays standby.
                    m_CurplayMode = (ChildAnimationMode)(byte)playMode;
                    m_CurAniList = m_AninameDic[m_CurrentType];
                    PlayChildAniByMode();
                }
            }

        }
        else
        {
            PlayStandAni();
        }
    }
    /// <summary>
    /// 根据播放模式播放动作
    /// </summary>
    private void PlayChildAniByMode()
    {
        switch (m_CurplayMode)
        {
            case ChildAnimationMode.Loop:
                {
                    PlayAniByLoop(m_CurAniList);
                }
                break;
            case ChildAnimationMode.RandomOnce:
                {
                    PlayAniByRandomOnce(m_CurAniList);
                }
                break;
            case ChildAnimationMode.QueueOnce:
                {
                    PlayAniByQueueOnce(m_CurAniList);
                }
                break;
            default:
                {
                    PlayStandAni();
                }
                break;
        }
    }
    /// <summary>
    /// 播放孩子待机动作
    /// </summary>
    void PlayStandAni()
    {
        if (m_CurrentAniCell == null)
            return;
        // Standby plays only if a clip named DAIJI was added to the cell; otherwise the current
        // animation is left as it is.
        AnimationClip aniClip = m_CurrentAniCell.GetClip(ChildStand);
        if (aniClip != null)
        {
            m_CurrentAniCell.CrossFade(ChildStand);
        }
    }
    /// <summary>
    /// 表情循环播放模式
    /// </summary>
    private void PlayAniByLoop(List<string> aniList)
    {
        if (aniList != null && aniList.Count > 0)
        {
            // Example: with three clips, an index of 3 is reset to 0 and the call repeats once,
            // playing the first clip again.
            if (m_CurIndex < aniList.Count)
            {
                float waitTime = 0;
                AnimationClip aniClip = m_CurrentAniCell.GetClip(aniList[m_CurIndex]);
                if (aniClip != null)
                {
                    // The clip is forced to play once, so the timer rather than the clip's wrap
                    // mode decides when the next clip starts. The timer duration is the clip
                    // length plus its configured gap.
                    aniClip.wrapMode = WrapMode.Once;
                    m_CurrentAniCell.Rewind();
                    m_CurrentAniCell.CrossFadeQueued(aniClip.name, aniClip.length, QueueMode.PlayNow, PlayMode.StopSameLayer);
                    waitTime = GetWaitTime(m_CurIndex);
                    m_IntervalDuration = waitTime + aniClip.length;
                    m_Interval = 0;
                }
                else
                {
                    Debug.LogError("ChildStyle PlayAniByLoop aniClip can not be null!");
                }
            }
            else
            {
                m_CurIndex = 0;
                PlayAniByLoop(aniList);
            }
        }
        else
        {
            PlayStandAni();
        }
    }
    /// <summary>
    /// 播放孩子随机播放一次模式动作
    /// </summary>
    void PlayAniByRandomOnce(List<string> aniList)
    {
        if (m_CurrentAniCell != null && aniList != null && aniList.Count > 0)
        {
            m_CurIndex = 0;
            float waitTime = 0;
            // The integer overload of Random.Range excludes the upper bound, so any index from 0
            // to Count-1 can be picked. The same index selects the gap time.
            int randomIndex = Random.Range(0, aniList.Count);
            string tempName = aniList[randomIndex];
            AnimationClip aniClip = m_CurrentAniCell.GetClip(tempName);
            if (aniClip != null)
            {
                aniClip.wrapMode = WrapMode.Once;
                m_CurrentAniCell.Rewind();
                m_CurrentAniCell.CrossFade(tempName);
                waitTime = GetWaitTime(randomIndex);
                m_IntervalDuration = waitTime + aniClip.length;
                m_Interval = 0;
                // When the clip's length has elapsed, the callback cross-fades to standby, so the
                // child rests during the gap before the timer picks another random clip.
                m_CountDownStruct.OnReset(aniClip.length, () =>
                {
                    if (m_CurrentAniCell.GetClip(ChildStand) != null)
                    {
                        m_CurrentAniCell.CrossFade(ChildStand);
                    }
                });
            }
        }
    }
    /// <summary>
    /// 播放队列播放一次的动画
    /// </summary>
    private void PlayAniByQueueOnce(List<string> aniList)
    {
        // Uses its own index, separate from m_CurIndex, so each clip plays once in order. Once
        // that index reaches Count the call does nothing.
        if (m_CurrentAniCell != null && aniList != null && m_OncePlayIndex < aniList.Count)
        {
            float waitTime = 0;
            AnimationClip aniClip = m_CurrentAniCell.GetClip(aniList[m_OncePlayIndex]);
            if (aniClip != null)
            {
                aniClip.wrapMode = WrapMode.Once;
                m_CurrentAniCell.Rewind();
                m_CurrentAniCell.CrossFade(aniClip.name);
                waitTime = GetWaitTime(m_OncePlayIndex);
                m_IntervalDuration = waitTime + aniClip.length;
                m_Interval = 0;
                m_CountDownStruct.OnReset(aniClip.length, () =>
                {
                    if (m_CurrentAniCell.GetClip(ChildStand) != null)
                    {
                        m_CurrentAniCell.CrossFade(ChildStand);
                    }
                });
            }
            else
            {
                Debug.Log("ChildStyle PlayAniByQueueOnce play aniClip can not be null!");
            }
        }
    }
    /// <summary>
    /// 获取间隔等待时间
    /// </summary>
    private float GetWaitTime(int curIndex)
    {
        float waitTime = 0;
        ChildAniList curAniList = null;
        byte tempID = (byte)m_CurrentType;
        // The current state's data is read through the backing field. A state with no data or an
        // empty gap list gives a wait of 0.
        if (m_ChildStateAniDic.ContainsKey(tempID))
        {
            curAniList = m_ChildStateAniDic[tempID];
        }
        if (curAniList == null)
            return waitTime;
        List<uint> gapTimeIntList = curAniList.GapTime;
        if (gapTimeIntList != null && gapTimeIntList.Count > 0)
        {
            // Gaps run parallel to the clip list. Example: with gaps [2, 5], index 0 gives 2,
            // index 1 gives 5, and any later index reuses the last value, 5.
            if (curIndex < gapTimeIntList.Count)
            {
                waitTime = gapTimeIntList[curIndex];
            }
            else
            {
                int tmpIndex = gapTimeIntList.Count > 0 ? gapTimeIntList.Count - 1 : 0;
                waitTime = gapTimeIntList[tmpIndex];
            }
        }
        return waitTime;
    }
    #endregion
    #region BeRemoved
    /// <summary>
    /// 卸载时调用
    /// </summary>
    public void BeRemoved()
    {
        RemoveChildAnimation();
    }
    /// <summary>
    /// 删除孩子动画就数据
    /// </summary>
    void RemoveChildAnimation()
    {
        // Loading is stopped before any clip is destroyed or released.
        ChildAniCoroutine.StopCoroutine();
        if (m_AninameDic == null)
            return;
        List<string> tempNmae = new List<string>();
        foreach (var type in m_AninameDic.Keys)
        {
            tempNmae.AddRange(m_AninameDic[type]);
        }
        for (int i = 0; i < tempNmae.Count; i++)
        {
            if (m_CurrentAniCell != null)
            {
                // Each name's clip is removed from the cell and its loaded animation is released.
                // A name listed under several states is processed once for each listing.
                m_CurrentAniCell.DestroyClip(tempNmae[i]);
            }
            AnimationLoader.ReleaseSingleAnimation(tempNmae[i]);//删除已加载的AssetBundle文件
        }
        // Both tables are emptied, so the next PrepareChildStyle can add the same state types
        // again.
        m_AninameDic.Clear();
        if (m_PlayInfoDic != null)
        {
            m_PlayInfoDic.Clear();
        }
    }
    #endregion
    /// <summary>
    /// 通过阶段得到状态类别信息
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    List<ChildStateType> GetStateListByStage(ChildStageState state)
    {
        List<ChildStateType> stateTypes = new List<ChildStateType>();
        // Normal gives only Stand, Amusement adds Reception and Jump, and Dance adds I1Dance and
        // I2Dance. Any other stage gives an empty list, so every state change is ignored and
        // playback falls back to standby.
        switch (state)
        {
            case ChildStageState.Normal:
                {
                    stateTypes.Add(ChildStateType.Stand);
                }
                break;
            case ChildStageState.Amusement:
                {
                    stateTypes.Add(ChildStateType.Stand);
                    stateTypes.Add(ChildStateType.Reception);
                    stateTypes.Add(ChildStateType.Jump);
                }
                break;
            case ChildStageState.Dance:
                {
                    stateTypes.Add(ChildStateType.Stand);
                    stateTypes.Add(ChildStateType.I1Dance);
                    stateTypes.Add(ChildStateType.I2Dance);
                }
                break;
        }
        return stateTypes;
    }
}
