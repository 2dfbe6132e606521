/*
 * Builds the dance-match scoreboard widgets and show-time effect triggers. CMatchMarkElem shows
 * one player's name and score, replays a fade-in of the self marker after each position change,
 * and can hide its score behind a placeholder. CMatchTeamScore writes team totals through
 * CSpriteNumber and enlarges the current leader's total. CShowTimeMgr groups PlayMaker FSMs by an
 * index parsed from their object names and sends begin or end events to every group or to one.
 * InitPalyerMakerDic must run first, because until then the play and end methods do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Common;

/// <summary>
/// CMatchMarkElem 个人得分显示信息
/// </summary>
public class CMatchMarkElem : MonoBehaviour
{
    [SerializeField]
    UILabel m_NameLabel;   // 玩家名字
    [SerializeField]
    UILabel m_MarkLabel;   // 玩家得分
    [SerializeField]
    UISprite m_SelfSprite; // 自己的小标
    [SerializeField]
    UISprite m_SelfSprite2; // 自己的小标
    [SerializeField]
    UISprite m_BgName;            //背景
    [SerializeField]
    UISprite m_SpriteTeam;        // 队伍颜色标识
    [SerializeField]
    float m_StartAlpha = 0.5f;    // 动画初始Alpha值
    [SerializeField]
    float m_Duration = 1.0f;      // 动画时长

    string mPlayerName = string.Empty;
    uint mPlayerMark;
    int mMarkPos;
    bool mIsSelf;
    /// <summary>
    /// Once SetBigMamaNpcMark sets this, UpdateMark ignores new scores until InitElem clears it.
    /// </summary>
    bool m_bIsBigMamaNpc; // 大妈状态下，显示为？？？

    /// <summary>
    /// Alpha gained per second by the self marker. With the defaults, start 0.5 and duration 1, it
    /// is (1 - 0.5) / 1 = 0.5, so the fade ends after m_Duration seconds.
    /// </summary>
    float mAlphaScale;

    public uint Mark 
    {
        get 
        {
            return mPlayerMark;
        }
    }
    public int Pos
    {
        get 
        {
            return mMarkPos;
        }
    }

    void Awake()
    {
        // Clamping the start alpha to 0..1 keeps the fade rate below from going negative.
        if (m_StartAlpha < 0)
        {
            m_StartAlpha = 0;
        }
        else if (m_StartAlpha > 1)
        {
            m_StartAlpha = 1;
        }
        mAlphaScale = (1 - m_StartAlpha) / m_Duration;
        // The team sprite stays hidden until SetColor shows it.
        m_SpriteTeam.gameObject.SetActive(false);
    }

    void Update()
    {
        // Raises the self marker toward alpha 1 each frame. UpdatePos drops it back to
        // m_StartAlpha, so every rank change replays the fade.
        if (m_SelfSprite.gameObject.activeSelf)
        {
            if (m_SelfSprite.alpha < 1.0f)
            {
                float deltaAlpha = Time.deltaTime * mAlphaScale;
                float curAlpha = m_SelfSprite.alpha + deltaAlpha;
                // A long frame can overshoot, so the value is capped at 1.
                if (curAlpha > 1)
                {
                    m_SelfSprite.alpha = 1;
                }
                else
                {
                    m_SelfSprite.alpha = curAlpha;
                }
            }
        }
    }

    /// <summary>
    /// 初始化面板元素
    /// </summary>
    /// <param name="name">玩家名字</param>
    /// <param name="markPos">玩家在积分板上的位置</param>
    /// <param name="isSelf">是否玩家自己</param>
    public void InitElem(string name, int markPos, bool isSelf)
    {
        // Clears the frozen flag and the score so a reused element starts from zero.
        m_bIsBigMamaNpc = false;
        mPlayerName = name;
        mPlayerMark = 0;
        mMarkPos = markPos;
        mIsSelf = isSelf;
        m_NameLabel.text = mPlayerName;
        m_MarkLabel.text = mPlayerMark.ToString();
        // Only the local player gets the highlight colour and both self markers. Other players
        // have the markers hidden.
        if (isSelf)
        {
            // 高亮玩家自己
            float r = 1;
            float g = 0.8862745f;
            float b = 0.37254903f;
            m_NameLabel.color = new Color(r, g, b, 1.0f);
            m_SelfSprite.gameObject.SetActive(true);
            m_SelfSprite2.gameObject.SetActive(true);
        }
        else
        {
            m_SelfSprite.gameObject.SetActive(false);
            m_SelfSprite2.gameObject.SetActive(false);
        }
    }

    public void UpdateMark(uint mark)
    {
        // A frozen element neither stores nor shows later scores.
        if (m_bIsBigMamaNpc)
        {
            return;
        }
        mPlayerMark = mark;
        m_MarkLabel.text = mark.ToString();
    }

    public void UpdatePos(int markPos)
    {
        // This only records the rank index. The transform is moved by
        // CTeamMatchMarkBoard.RefreshPos.
        mMarkPos = markPos;
        // 重设自己动画
        if (mIsSelf)
        {
            m_SelfSprite.alpha = m_StartAlpha;
        }
    }

    /// <summary>
    /// 设置队伍的颜色
    /// </summary>
    /// <param name="teamColor"></param>
    public void SetColor(RoomTeamColor teamColor)
    {
        // The table is indexed by the byte value of teamColor, and value 0 maps to an empty sprite
        // name. Values above 2 throw IndexOutOfRangeException.
        string[] spritenames = new string[3]
        {
            string.Empty,
            "yxz_paiming_red",
            "yxz_paiming_blue",
        };

        // The team sprite replaces the plain name background.
        m_BgName.gameObject.SetActive(false);
        m_SpriteTeam.gameObject.SetActive(true);
        m_SpriteTeam.spriteName = spritenames[(byte)teamColor];
    }

    // 大妈状态下 隐藏分数
    public void SetBigMamaNpcMark(uint mark)
    {
        // The real mark is still stored, so Mark and team totals count it while the label shows
        // the placeholder.
        m_bIsBigMamaNpc = true;
        mPlayerMark = mark;
        m_MarkLabel.text = "?????";
    }
}

/// <summary>
/// 组队的得分系统
/// </summary>
public class CMatchTeamScore : MonoBehaviour
{
    [SerializeField]
    CSpriteNumber[] m_TeamScore;
    /// <summary>
    /// This is the team whose score is drawn at m_LargeScale. It is compared with
    /// RoomTeamColor.NONE to tell whether any leader has been set yet.
    /// </summary>
    RoomTeamColor mLeaderTeam;
    float m_NormalScale = 0.75f;
    float m_LargeScale = 0.95f;

    void Start()
    {
        // The team score panel is shown only in team dance mode.
        if (RoomData.DanceMode == RoomDanceMode.TEAM)
        {
        	gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SetTeamScore(RoomTeamColor teamColor, int score, bool isTop)
    {
        // The array is indexed by colour value minus one, so m_TeamScore[0] belongs to the colour
        // with value 1.
        int teamIndex = (int)teamColor - 1;
        // The scales change only when the top team changes. For example, if red leads and blue is
        // reported top, red shrinks to 0.75 and blue grows to 0.95.
        if (isTop && mLeaderTeam != teamColor)
        {
            // 第一名改变，重设Scale
            int lastLeaderIndex = 0;
            if (mLeaderTeam != RoomTeamColor.NONE)
            {
                lastLeaderIndex = (int)mLeaderTeam - 1;
                m_TeamScore[lastLeaderIndex].SetScale(m_NormalScale);
            }
            lastLeaderIndex = teamIndex;
            m_TeamScore[lastLeaderIndex].SetScale(m_LargeScale);
            mLeaderTeam = teamColor;
        }
        // The score is written on every call, whether or not isTop is set.
        m_TeamScore[teamIndex].SetScore(score);
    }
}

/// <summary>
/// Show Time特效
/// </summary>
public class CShowTimeFx : MonoBehaviour
{
    [SerializeField]
    PlayMakerFSM    m_FSM;
    
    public void Play()
    {
        // The object is activated first and then the FSM receives entershowtime.
        gameObject.SetActive(true);
        m_FSM.SendEvent("entershowtime");
    }
}

public class CShowTimeMgr
{
    //PlayMaker特效容器，key是人物索引，
    public Dictionary<int, List<PlayMakerFSM>> m_PlayMakerDic;

    /// <summary>
    /// Returns a new list of keys, so callers can change it freely. Returns null before
    /// InitPalyerMakerDic has run.
    /// </summary>
    public List<int> FsmKeys
    {
        get
        {
            if( null != m_PlayMakerDic )
                return new List<int>(m_PlayMakerDic.Keys);
            return null;
        }
    }

    // 初始化playmaker容器
    public void InitPalyerMakerDic(List<PlayMakerFSM> fsms)
    {
        // The dictionary is created lazily and then cleared, so each call rebuilds the groups from
        // the given list alone.
        if (null == m_PlayMakerDic)
        {
            m_PlayMakerDic = new Dictionary<int, List<PlayMakerFSM>>();
        }
        m_PlayMakerDic.Clear();
        for (int i = 0; i < fsms.Count; i++)
        {
            // FSMs whose names give no index are grouped under key 0.
            int PlayerIndex = GetIDByFsmName(fsms[i].name);
            if (m_PlayMakerDic.ContainsKey(PlayerIndex))
            {
                m_PlayMakerDic[PlayerIndex].Add(fsms[i]);
            }
            else
            {
                List<PlayMakerFSM> makerList = new List<PlayMakerFSM>();
                makerList.Add(fsms[i]);
                m_PlayMakerDic.Add(PlayerIndex, makerList);
            }
        }
    }

    // 播放所有玩家Show Time特效
    public void PlayAllShowTimeEffect(string level)
    {
        if (null != m_PlayMakerDic)
        {
            // All groups are flattened into one list, and each FSM gets the level event followed
            // by OnShowTimeBegin.
            List<PlayMakerFSM> fsms = new List<PlayMakerFSM>();
            foreach (int key in m_PlayMakerDic.Keys)
            {
                fsms.AddRange(m_PlayMakerDic[key]);
            }
            SendEventByMaker(fsms, level, "OnShowTimeBegin");
        }
    }

    // 结束所有玩家Show Time特效
    public void EndAllShowTimeEffext()
    {
        if (null != m_PlayMakerDic)
        {
            List<PlayMakerFSM> fsms = new List<PlayMakerFSM>();
            foreach (int key in m_PlayMakerDic.Keys)
            {
                fsms.AddRange(m_PlayMakerDic[key]);
            }
            // Ending sends StopEffect and then OnShowTimeEnd to every FSM.
            SendEventByMaker(fsms, "StopEffect", "OnShowTimeEnd");
        }
    }

    // 对指定表演者播放Show Time特效
    public void PlayShowTimeEffectByID(int id)
    {
        if (null != m_PlayMakerDic)
        {
            if (m_PlayMakerDic.ContainsKey(id))
            {
                // The per-ID methods send only the begin or end event, with no level or StopEffect
                // event and no null check.
                List<PlayMakerFSM> fsms = m_PlayMakerDic[id];
                for (int i = 0; i < fsms.Count; i++)
                {
                    fsms[i].SendEvent("OnShowTimeBegin");
                }
            }
        }
    }

    // 结束指定表演者Show Time特效
    public void EndShowTimeEffectByID(int id)
    {
        if (null != m_PlayMakerDic)
        {
            if (m_PlayMakerDic.ContainsKey(id))
            {
                List<PlayMakerFSM> fsms = m_PlayMakerDic[id];
                for (int i = 0; i < fsms.Count; i++)
                {
                    fsms[i].SendEvent("OnShowTimeEnd");
                }
            }
        }
    }

    // 从Fsm名字中'_'后的第二段解析人物索引
    int GetIDByFsmName(string name)
    {
        int id = 0;
        if (name != null)
        {
            // Example: "fx_3_a" splits to ["fx","3","a"] and gives 3. A name like "fx" gives 0.
            // "fx_x" also gives 0, because a failed TryParse sets id to 0.
            string[] str = name.Split('_');
            if (str.Length >= 2)
            {
                int.TryParse(str[1], out id);
            }
        }
        return id;
    }

    //遍历Fsmlist，发送事件
    void SendEventByMaker(List<PlayMakerFSM> fsmList, string event1, string event2)
    {
        // Null entries are logged and skipped, and a null or empty event2 sends only event1.
        int leng = fsmList.Count;
        for (int i = 0; i < leng; i++)
        {
            PlayMakerFSM fsm = fsmList[i];
            if (fsm != null)
            {
                fsm.SendEvent(event1);
                if (!string.IsNullOrEmpty(event2))
                {
                    fsm.SendEvent(event2);
                }
            }
            else
            {
                Debug.LogError("PlayerStageStyle failed.PlayMakerFSM can not be null.");
            }
        }
    }
}
