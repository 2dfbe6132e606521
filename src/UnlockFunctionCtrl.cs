/*
 * Plays the sequence that announces newly unlocked functions. A "UNLOCK_FUNCTION_SHOW" message
 * carrying a LevelUnlockInfo raises the blocker and builds one entry per paired function id and
 * description. IniteUnlockUI shows the entry at m_Count: it sets the text and icon, fades in with
 * a particle effect, and moves the icon panel from m_StartPos to that function's control position
 * as mapped into the unlock camera. When the move ends, FinishCallback broadcasts a finish message
 * and shows the next entry. After the last entry, ClearData resets the index, hides the blocker
 * and clears NewGuideData.UnlockInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network.NewGuide;
using PrideLor.Client.Common.Messengers;

public class UnlockFunctionCtrl : MonoBehaviour 
{
    [SerializeField]
    Vector3 m_StartPos = Vector3.zero;

    [SerializeField]
    private Camera m_UnlockCamera;

    [SerializeField]
    private UILabel m_LabelText;

    [SerializeField]
    private UISprite m_FunctionIcon;

    [SerializeField]
    private GameObject m_IconPanel;

    [SerializeField]
    private TweenAlpha m_TweenAlpha;

    [SerializeField]
    private GameObject m_Blocking;

    [SerializeField]
    private Animation m_IconAni;

    [SerializeField]
    private iTween.EaseType m_EaseType = iTween.EaseType.linear;

    [SerializeField]
    private float m_Time;

    [SerializeField]
    private float m_DelayTime;

    [SerializeField]
    private ParticleSystem m_KaungEffect;

    /// <summary>
    /// Index of the next entry to show. It persists across FinishCallback calls and is reset only
    /// by ClearData.
    /// </summary>
    private int m_Count;

    /// <summary>
    /// Function type of the entry currently on screen, sent with both the start and finish
    /// broadcasts.
    /// </summary>
    private uint m_CurFuncType;

    /// <summary>
    /// Clip that is rewound and played on m_IconAni for every entry.
    /// </summary>
    private string m_AniName = "icon_xinshou3";

    private List<UnlockShowInfo> m_FunctionInfo = new List<UnlockShowInfo>();

    /// <summary>
    /// 解锁功能预显示数据
    /// </summary>
    /// <param name="obj"></param>
    public void ShowUnlockTips(object obj)
    {
        // The blocker is raised first and stays up until ClearData. An obj that is not a
        // LevelUnlockInfo becomes null, which leaves the list empty, so IniteUnlockUI goes on to
        // ClearData.
        m_Blocking.SetActive(true);
        LevelUnlockInfo tempInfo = obj as LevelUnlockInfo;
        InitUnlockInfo(tempInfo);
    }

    void InitUnlockInfo(LevelUnlockInfo tempInfo)
    {
        m_FunctionInfo.Clear();
        if (tempInfo != null)
        {
            if (tempInfo.m_FunctionID.Count > 0 && tempInfo.m_Describe.Count > 0)
            {
                List<uint> funIdList = tempInfo.m_FunctionID;
                List<string> describeList = tempInfo.m_Describe;
                if (funIdList.Count > 0 && describeList.Count > 0)
                {
                    // Ids and descriptions are paired by index, using the shorter length. For
                    // example, 3 ids with 2 descriptions give 2 entries and the third id is
                    // dropped.
                    int fuLength = funIdList.Count;
                    if (fuLength > describeList.Count)
                    {
                        fuLength = describeList.Count;
                    }
                    UnlockShowInfo tempShowinfo = null;
                    uint tempFuncType = 0;
                    for (int i = 0; i < fuLength; i++)
                    {
                        tempFuncType = funIdList[i];
                        tempShowinfo = new UnlockShowInfo();
                        tempShowinfo.m_FunctionType = tempFuncType;
                        // Types that GetFuncName does not list get a null sprite name.
                        tempShowinfo.m_IconNmae = GetFuncName(tempFuncType);
                        tempShowinfo.m_Description = describeList[i];
                        m_FunctionInfo.Add(tempShowinfo);
                    }

                }
            }
        }
        IniteUnlockUI();
    }

    /// <summary>
    /// 计算功能控件在解锁摄像机下的世界坐标
    /// </summary>
    /// <param name="targetTransform"></param>
    /// <returns></returns>
    Vector3 SerializeTargetPos(Transform targetTransform)
    {
        // Stays at zero when no unlock camera is assigned.
        Vector3 targetScreenPos = Vector3.zero;
        if (m_UnlockCamera != null)
        {
            //功能控件位置真实ScreenPoint转换为UI摄像机裁剪后的screen值
            Vector3 tempScreenPos = NewGuideData.m_WorldUICarema.WorldToScreenPoint(targetTransform.position);
            //UI裁剪摄像机screen转换为真正Unlock摄像机世界坐标,
            targetScreenPos = m_UnlockCamera.ScreenToWorldPoint(tempScreenPos);
        }

        return targetScreenPos;
    }

    /// <summary>
    /// Maps a function type to the icon sprite name. TotalRechange and TotalConsume share one
    /// sprite, and any type not listed returns null.
    /// </summary>
    string GetFuncName(uint functionID)
    {
        switch ((UnlockFuncType)functionID)
        {
            case UnlockFuncType.FresherReward:      //用户引导界面/七天乐
                return "7tianle";
            case UnlockFuncType.FresherQuest:        //每日任务/7日任务
                return "7rimubiao";
            case UnlockFuncType.Puzzle:      //拼图
                return "t_pintu";
            case UnlockFuncType.MagicArray:      //星运魔法
                return "t_xingyunmofa";
            case UnlockFuncType.CatTreasure:      //猫咪宝藏
                return "t_modebaozhang";
            case UnlockFuncType.FirstRechange:      //首充
                return "t_shouchong";
            case UnlockFuncType.TotalRechange:      //累计充值
                return "t_leijichongzhi";
            case UnlockFuncType.DailyConsume:      //每日消费
                return "t_meirixiaofei";
            case UnlockFuncType.Exchange:      //兑换礼包
                return "t_duihuan";
            case UnlockFuncType.OnlineTime:     //累计在线
                return "t_leijizaixian";
            case UnlockFuncType.StarShow:       //明星秀场
                return "t_minxingxiuchang";
            case UnlockFuncType.Activity:       //活动
                return "t_huodong";
            case UnlockFuncType.Welfare:        //活动福利
                return "t_fuli";
            case UnlockFuncType.TotalConsume:       //累计消费
                return "t_leijichongzhi";
            case UnlockFuncType.OneYuan:        //1元购久活动
                return "t_3yuangou";
            case UnlockFuncType.LoveFund:       //恋爱基金
                return "t_lianaijijin";
            case UnlockFuncType.MonthCard:      //月卡
                return "t_yueka";
            case UnlockFuncType.LWStar:        //恋舞之星
                return "t_lianwuzhixin";
            default:
                return null;

        }
    }

    /// <summary>
    /// 解锁预显示功能UI
    /// </summary>
    void IniteUnlockUI()
    {
        if (m_FunctionInfo != null)
        {
            // Each call shows at most one entry. FinishCallback drives the next one, so entries
            // appear one after another rather than together.
            if (m_Count < m_FunctionInfo.Count)
            {
                UnlockShowInfo tempInfo = m_FunctionInfo[m_Count];
                if (tempInfo != null)
                {
                    Transform tergetTransform = NewGuideData.GetFuncTragetFunc((int)tempInfo.m_FunctionType);
                    Vector3 functionPos = SerializeTargetPos(tergetTransform);
                    // Keeps the panel's current z, so only x and y come from the mapped point.
                    tempInfo.m_TergetPos = new Vector3(functionPos.x, functionPos.y, m_IconPanel.transform.position.z);

                    m_CurFuncType = tempInfo.m_FunctionType;
                    if (m_LabelText != null)
                    {
                        m_LabelText.text = tempInfo.m_Description;
                    }
                    if (m_FunctionIcon != null)
                    {
                        m_FunctionIcon.spriteName = tempInfo.m_IconNmae;
                    }
                    PlayAlpha();
                    StartTween(tempInfo);
                }
                // Incremented after the tween starts, so the FinishCallback for this entry moves
                // on to the following one.
                m_Count++;
            }
            else
            {
                ClearData();
            }
        }
    }

    /// <summary>
    /// 开始图标预显示动画
    /// </summary>
    /// <param name="showinfo"></param>
    void StartTween(UnlockShowInfo showinfo)
    {
        if (m_FunctionIcon != null && showinfo != null)
        {
            // Rewinds the icon clip to its start and stops it, so each entry's playback begins
            // from the first frame.
            AnimationState state = m_IconAni[m_AniName];
            state.normalizedTime = 0;
            m_IconAni.Stop();

            // Stops any move still running on the panel and snaps it back to m_StartPos before the
            // new move starts.
            iTween.Stop(m_IconPanel);
            m_IconPanel.transform.localPosition = m_StartPos;
            Messenger<uint>.Broadcast("UNLOCK_FUNCTION_STARTSHOW", m_CurFuncType, MessengerMode.DONT_REQUIRE_LISTENER);
            // iTween calls FinishCallback by name on this GameObject once the delay and the move
            // have finished. Renaming that method would break the chain that advances through the
            // entries.
            iTween.MoveTo(m_IconPanel.gameObject, iTween.Hash(
                            "time", m_Time,
                            "delay", m_DelayTime,
                            "easetype", m_EaseType,
                            "position", showinfo.m_TergetPos,
                            "oncomplete", "FinishCallback",
                            "oncompletetarget", gameObject));
            m_IconAni.Play(m_AniName);
        }
    }

    /// <summary>
    /// Shows the particle effect while the alpha tween runs; CloseEffect hides it again when the
    /// tween reports that it has finished.
    /// </summary>
    void PlayAlpha()
    {
        m_TweenAlpha.Reset();
        m_KaungEffect.gameObject.SetActive(true);
        m_TweenAlpha.Play(true);
        m_TweenAlpha.onFinished = CloseEffect;
    }

    void CloseEffect(UITweener tween)
    {
        m_KaungEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放动画结束回调
    /// </summary>
    void FinishCallback()
    {
        Messenger<uint>.Broadcast("UNLOCK_FUNCTION_FINISHSHOW", m_CurFuncType, MessengerMode.DONT_REQUIRE_LISTENER);
        IniteUnlockUI();
    }

    #region Mono

    /// <summary>
    /// The listener is added here and removed in OnDestroy. Disabling the alpha tween keeps it from
    /// running until PlayAlpha starts it.
    /// </summary>
    void Awake()
    {
        GlobalFunc.SetFont(gameObject);
        Messenger<object>.AddListener("UNLOCK_FUNCTION_SHOW", ShowUnlockTips);
        if (m_TweenAlpha != null)
        {
            m_TweenAlpha.enabled = false;
        }
    }

    /// <summary>
    /// Ends the sequence: resets the index so the next message starts at the first entry, and
    /// lowers the input blocker.
    /// </summary>
    void ClearData()
    {
        m_CurFuncType = 0;
        m_Count = 0;
        m_Blocking.SetActive(false);
        NewGuideData.UnlockInfo = null;
    }

    void OnDestroy()
    {
        Messenger<object>.RemoveListener("UNLOCK_FUNCTION_SHOW", ShowUnlockTips);
    }

    #endregion 
}
