/*
 * Plays a scripted cutscene. StartCG plays every configured clip, sorts the white entries by start
 * time and restarts a clock. Each Update fires every white entry whose start time has been reached
 * through the overridable HandleWhite hook. It then runs the clips' update callbacks so they can
 * send finish messages, and advances the clock by frame time. FinishCG stops the clock, resets the
 * white cursor and stops every clip; subclasses can add clips through AddToCGAniList.
 */
using PrideLor.Client.Common;
using UnityEngine;
using System.Collections.Generic;

public class SceneCGBehaviour : MonoBehaviour
{
    /// <summary>
    /// Sentinel index meaning no white entry has been taken yet; MoveNextWhite's +1 step moves from
    /// it to index 0.
    /// </summary>
    private const int FINISHED = -1;

    [SerializeField]
    private CGAni[] m_CGAnis;

    [SerializeField]
    private CGWhite[] m_CGWhites;
    /// <summary>
    /// Seconds since StartCG, added after each Update pass, so the first pass sees 0.
    /// </summary>
    private float m_PlayTime;

    /// <summary>
    /// Index in m_SortedWhiteList of the entry held in m_CurrentWhite.
    /// </summary>
    private int m_WaitIndex = FINISHED;

    private bool m_IsCGPlaying;
    private List<CGAni> m_CGAniList;
    private List<CGWhite> m_SortedWhiteList;
    private CGWhite m_CurrentWhite;
    /// <summary>
    /// Multicast delegate of every played clip's OnUpdate, rebuilt by PlayAllAni.
    /// </summary>
    private Callback m_AniUpdateCB;


    public bool IsReadyShow { get; set; }

    /// <summary>
    /// Copies the serialized array on first use, so AddToCGAniList can grow the list without
    /// touching the array. A null array gives an empty list.
    /// </summary>
    private List<CGAni> CGAniList
    {
        get
        {
            if (m_CGAniList == null)
            {
                m_CGAniList = m_CGAnis != null ? new List<CGAni>(m_CGAnis) : new List<CGAni>();
            }

            return m_CGAniList;
        }
    }

    protected virtual void Update()
    {
        if (m_IsCGPlaying)
        {
            // On the first pass m_CurrentWhite is null, so the loop just moves to the first sorted
            // entry. After that, each reached entry is handled and the next one taken, until an
            // entry lies in the future (break keeps it current for later frames) or the list runs
            // out. Example: with entries at 0 and 1.5, the first fires at time 0 and the second
            // waits until m_PlayTime reaches 1.5.
            do
            {
                if (m_CurrentWhite != null)
                {
                    if (m_CurrentWhite.StartTime > m_PlayTime)
                    {
                        break;
                    }

                    HandleWhite(m_CurrentWhite.Duration, m_CurrentWhite.From, m_CurrentWhite.To);
                }
            }
            while (MoveNextWhite());

            // Runs after the white pass, letting each clip check whether it has finished.
            if (m_AniUpdateCB != null)
            {
                m_AniUpdateCB();
            }

            m_PlayTime += Time.deltaTime;
        }
    }

    public virtual void StartCG()
    {
        PlayAllAni();
        StartWhite();

        m_IsCGPlaying = true;
        m_PlayTime = 0f;

        // One pass runs at once, so entries starting at 0 fire and clip callbacks run without
        // waiting for Unity's next Update.
        Update();
    }

    public virtual void FinishCG()
    {
        m_IsCGPlaying = false;
        m_WaitIndex = FINISHED;
        m_CurrentWhite = null;

        m_AniUpdateCB = null;

        // The clip list is kept, so a later StartCG plays the same clips again.
        List<CGAni> cgAniList = CGAniList;
        CommonFunc.ForEach(cgAniList, (CGAni cgAni) =>
            {
                if (cgAni != null)
                {
                    cgAni.Stop();
                }
            });
    }

    /// <summary>
    /// Empty hook, called once per white entry when its start time is reached, with that entry's
    /// duration and colors; subclasses override it to act on them.
    /// </summary>
    protected virtual void HandleWhite(float duration, Color from, Color to)
    {
    }

    protected void AddToCGAniList(CGAni cgAni)
    {
        List<CGAni> cgAniList = CGAniList;
        // Duplicates are skipped, so a clip object is played and stopped once per CG.
        if (cgAniList != null && !cgAniList.Contains(cgAni))
        {
            CGAniList.Add(cgAni);
        }
    }

    private void PlayAllAni()
    {
        // Cleared first, so callbacks from an earlier start are not subscribed twice.
        m_AniUpdateCB = null;
        List<CGAni> cgAniList = CGAniList;
        CommonFunc.ForEach(cgAniList, (CGAni ani) =>
        {
            if (ani != null)
            {
                ani.Play();
                m_AniUpdateCB += ani.OnUpdate;
            }
        });
    }

    private void StartWhite()
    {
        m_WaitIndex = FINISHED;
        m_CurrentWhite = null;

        if (m_CGWhites != null && m_CGWhites.Length > 0)
        {
            m_SortedWhiteList = new List<CGWhite>(m_CGWhites);
            // Sorts a copy by start time through CGWhite's CompareTo; the serialized array keeps
            // its order.
            m_SortedWhiteList.Sort();
        }
        else
        {
            // With no entries, MoveNextWhite always returns false and HandleWhite is never called.
            m_SortedWhiteList = null;
        }
    }

    private bool MoveNextWhite()
    {
        bool successed = false;

        if (m_SortedWhiteList != null)
        {
            // Advances only while another entry remains. At the end, the current entry is cleared
            // so Update has nothing pending.
            if (m_WaitIndex + 1 < m_SortedWhiteList.Count)
            {
                ++m_WaitIndex;
                m_CurrentWhite = m_SortedWhiteList[m_WaitIndex];
                successed = true;
            }
            else
            {
                m_CurrentWhite = null;
            }
        }
        else if (m_WaitIndex != FINISHED)
        {
            m_WaitIndex = FINISHED;
        }

        return successed;
    }

    [System.Serializable]
    protected class CGAni
    {
        [SerializeField]
        public GameObject m_GoTarget;

        [SerializeField]
        public string m_ClipName;

        /// <summary>
        /// Cross-fade length in seconds; below CROSS_FADE_MIN the clip starts with a plain Play
        /// instead.
        /// </summary>
        [SerializeField]
        public float m_BlendTime = 0.3f;

        [SerializeField]
        public PlayMode m_PlayMode = PlayMode.StopAll;

        [SerializeField]
        public GameObject m_OnFinishTarget;

        [SerializeField]
        public string m_OnFinishFunc;

        private AnimationState m_State;

        private Animation m_Animation;

        private const float CROSS_FADE_MIN = 0.001f;

        /// <summary>
        /// A finish message is wanted only when both a target object and a method name are set.
        /// </summary>
        bool FinishCallBack
        {
            get
            {
                return m_OnFinishTarget != null && !string.IsNullOrEmpty(m_OnFinishFunc);
            }
        }

        private bool m_NeedFinishCallBack;

        public void OnUpdate()
        {
            if (m_NeedFinishCallBack && m_State != null)
            {
                // The clip counts as finished when its state is disabled or, under ClampForever,
                // once time passes the clip length. The message is sent once, then the flag is
                // cleared.
                if (!m_State.enabled
                    || (m_State.wrapMode == WrapMode.ClampForever && m_State.time > m_State.length)
                    )
                {
                    if (m_OnFinishTarget != null)
                    {
                        m_OnFinishTarget.SendMessage(m_OnFinishFunc, SendMessageOptions.DontRequireReceiver);
                    }
                    m_NeedFinishCallBack = false;
                }
            }
        }

        public void Play()
        {
            if (m_GoTarget == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(m_ClipName))
            {
                Debug.LogWarning("CGAni.Play Missing animName!");
                return;
            }

            if (m_Animation == null)
            {
                // The Animation component is looked up once and cached for later plays and Stop.
                m_Animation = m_GoTarget.animation;
            }

            if (m_Animation == null)
            {
                Debug.LogWarning("CGAni.Play Missing animation component!");
                return;
            }

            m_State = m_Animation[m_ClipName];
            if (m_State == null)
            {
                Debug.LogWarning("CGAni.Play Missing animation: " + m_ClipName);
                return;
            }

            // Rewinds to the start at normal speed, so a replay begins from the first frame.
            m_State.normalizedTime = 0f;
            m_State.speed = 1f;

            if (FinishCallBack)
            {
                // ClampForever holds the last frame while time keeps growing past length, which
                // OnUpdate relies on to detect the end.
                m_State.wrapMode = WrapMode.ClampForever;
                m_NeedFinishCallBack = true;
            }

            // Example: the default 0.3 gives a 0.3 second cross-fade, while 0 plays at once.
            if (m_BlendTime < CROSS_FADE_MIN)
            {
                m_Animation.Play(m_ClipName, m_PlayMode);
            }
            else
            {
                m_Animation.CrossFade(m_ClipName, m_BlendTime, m_PlayMode);
            }
        }

        public void Stop()
        {
            if (m_Animation != null )
            {
                m_Animation.Stop(m_ClipName);
            }
        }
    }


    [System.Serializable]
    private class CGWhite : System.IComparable, System.IComparable<CGWhite>
    {
        [SerializeField]
        private float m_StartTime;

        [SerializeField]
        private float m_Duration;

        [SerializeField]
        private Color m_From = Color.white;

        [SerializeField]
        private Color m_To = Color.white;

        public float StartTime { get { return m_StartTime; } }

        public float Duration { get { return m_Duration; } }
        public Color From { get { return m_From; } }
        public Color To { get { return m_To; } }

        public int CompareTo(object obj)
        {
            CGWhite rhs = obj as CGWhite;
            return CompareTo(rhs);
        }

        public int CompareTo(CGWhite other)
        {
            // A null other is compared as if its start time were 0.
            return m_StartTime.CompareTo(other == null ? 0f : other.m_StartTime);
        }
    }
}
