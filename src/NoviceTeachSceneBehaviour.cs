/*
 * Holds the scene references for the novice tutorial: stand points, two PlayMaker FSMs, the UI
 * root, style texture name prefixes and texture arrays. Awake hides every stand point, and
 * StartWelcome sends "start_nt" to the control FSM. The private handlers OnSelectStyle, Onfinishnt
 * and OnShowplayer have no callers here; they can be reached by name through Unity messaging. They
 * pass results on to Target with SendMessage or show the main player again.
 */
using UnityEngine;

public class NoviceTeachSceneBehaviour : MonoBehaviour
{
    [SerializeField]
    private Transform m_StandMainPlayer;//主角站位
    [SerializeField]
    private Transform[] m_StandNpcPlayer;//NPC站位
    [SerializeField]
    private PlayMakerFSM m_NoviceTeachCtrlFSM;//新手教学管理播放FSM脚本
    [SerializeField]
    private PlayMakerFSM m_NameFSM;//起名字脚本
    [SerializeField]
    private GameObject m_Target;//消息接收目标对象
                               
    /// <summary>
    /// 消息接收目标对象
    /// </summary>
    public GameObject Target
    {
        get { return m_Target; }
        // The receiver can be swapped at runtime. Every handler logs an error instead of sending
        // when Target is null.
        set { m_Target = value; }
    }
    /// <summary>
    /// 主角站位
    /// </summary>
    public Transform StandMainPlayer
    {
        get { return m_StandMainPlayer; }
    }
    /// <summary>
    /// 起名字脚本
    /// </summary>
    public PlayMakerFSM NameFSM
    {
        get { return m_NameFSM; }
    }
    /// <summary>
    /// 新手教学管理播放FSM脚本
    /// </summary>
    public PlayMakerFSM NoviceTeachCtrlFsm
    {
        get { return m_NoviceTeachCtrlFSM; }
    }
    /// <summary>
    /// NPC站位
    /// </summary>
    public Transform[] StandNpcPlayer
    {
        get { return m_StandNpcPlayer; }
    }
    [SerializeField]
    private GameObject m_UIroot;//UI根节点
    /// <summary>
    /// UI根节点
    /// </summary>
    public GameObject UIObject
    {
        get { return m_UIroot; }
    }
    [SerializeField]
    private string m_BoyStyleTexNamePrefix;//男生风格贴图名称

    /// <summary>
    /// 男生风格贴图名称
    /// </summary>
    public string BoyStyleTexNamePrefix
    {
        get { return m_BoyStyleTexNamePrefix; }
    }

    [SerializeField]
    private string m_GirlStyleTexNamePrefix;//女生生风格贴图名称

    /// <summary>
    /// 女生风格贴图名称
    /// </summary>
    public string GirlStyleTexNamePrefix
    {
        get { return m_GirlStyleTexNamePrefix; }
    }

    [SerializeField]
    private NoviceUITexture[] m_ArrayCartoon;//漫画界面图片

    /// <summary>
    /// 漫画界面图片
    /// </summary>
    public NoviceUITexture[] ArrayCartoon
    {
        get { return m_ArrayCartoon; }
    }

    [SerializeField]
    private NoviceUITexture[] m_ArrayStyle;//风格设置界面图片

    /// <summary>
    /// 风格设置界面图片
    /// </summary>
    public NoviceUITexture[] ArrayStyle
    {
        get { return m_ArrayStyle; }
    }

    private void Awake()
    {
        // Stand points start hidden. Only the main player's point is shown again, in OnShowplayer;
        // nothing in this class shows the NPC points again.
        if (m_StandMainPlayer != null)
        {
            m_StandMainPlayer.gameObject.SetActive(false);
        }

        if (m_StandNpcPlayer != null)
        {
            foreach (Transform t in m_StandNpcPlayer)
            {
                // Null slots in the NPC array are skipped, so partly filled inspector arrays do
                // not throw.
                if (t != null)
                {
                    t.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 开始新手教学动画
    /// </summary>
    public void StartWelcome()
    {
        if (m_NoviceTeachCtrlFSM != null)
        {
            m_NoviceTeachCtrlFSM.SendEvent("start_nt");
        }
    }
    /// <summary>
    /// 选择捏脸风格
    /// </summary>
    private void OnSelectStyle()
    {
        // Reads the "StyleIndex" integer variable from the naming FSM, so NameFSM must be assigned
        // before this runs.
        int style = NameFSM.FsmVariables.GetFsmInt("StyleIndex").Value;
        if (Target != null)
        {
            // With RequireReceiver, Unity logs an error if no component on Target has an
            // OnSelectStyle method.
            Target.SendMessage("OnSelectStyle", style, SendMessageOptions.RequireReceiver);
        }
        else
        {
            Debug.LogError("NoviceCartoonTexture Target is null");
        }
    }
    /// <summary>
    /// 新手动画播放结束
    /// </summary>
    private void Onfinishnt()
    {
        if (Target != null)
        {
            // The message name is sent as spelled here, "OnWelcomEndEvent", and the receiving
            // method must match it exactly.
            Target.SendMessage("OnWelcomEndEvent", SendMessageOptions.RequireReceiver);
        }
        else
        {
            Debug.LogError("NoviceCartoonTexture Target is null");
        }
    }
    /// <summary>
    /// 显示玩家
    /// </summary>
    private void OnShowplayer()
    {
        // Unlike Awake, this does not check for null, so m_StandMainPlayer must be assigned.
        m_StandMainPlayer.gameObject.SetActive(true);
    }
}

/// <summary>
/// Pairs a UITexture with a texture name. It is serializable so the arrays above can be edited in
/// the inspector.
/// </summary>
[System.Serializable]
public class NoviceUITexture
{
    [SerializeField]
    public UITexture m_UITexture;
    [SerializeField]
    public string m_strTexName;
}
