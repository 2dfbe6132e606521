/*
 * Shows a text bubble under whatever parent transform a BUBBLETIPS_SHOW broadcast names, and puts
 * it back under this object on BUBBLETIPS_HIDE. Awake hides the bubble and subscribes both
 * handlers, and OnDestroy unsubscribes them. OnShow unpacks an Info_Bubble payload into Attach.
 * Attach reparents the bubble, sets its text, points the end marker in one of four diagonal
 * directions and sends the FSM event that starts the animation. Dettach undoes all of this.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

/// <summary>
/// 控制气泡显示和消失
/// </summary>
public class BubbleTipsControl : MonoBehaviour {
    /// <summary>
    /// 要显示或者隐藏的气泡
    /// </summary>
    [SerializeField]
    private Transform m_BubbleTips = null;
    /// <summary>
    /// 气泡动画
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_BubbleFSM = null;
    /// <summary>
    /// 气泡起始
    /// </summary>
    [SerializeField]
    private Transform m_BubbleBegin = null;
    /// <summary>
    /// 气泡结束
    /// </summary>
    [SerializeField]
    private Transform m_BubbleEnd = null;
    /// <summary>
    /// 显示气泡文本
    /// </summary>
    [SerializeField]
    private UILabel m_BubbleText = null;

    void Awake()
    {
        GlobalFunc.SetFont(gameObject);
        m_BubbleTips.gameObject.SetActive(false);
        //监听气泡显示消失
        Messenger<object>.AddListener("BUBBLETIPS_SHOW", OnShow);
        Messenger.AddListener("BUBBLETIPS_HIDE", Dettach);
    }

    void OnDestroy()
    {
        Messenger<object>.RemoveListener("BUBBLETIPS_SHOW", OnShow);
        Messenger.RemoveListener("BUBBLETIPS_HIDE", Dettach);
    }

    void OnShow(object obj)
    {
        // A payload that is null or is not an Info_Bubble is ignored, and nothing is shown.
        Info_Bubble bubbleInfo = obj as Info_Bubble;
        if (bubbleInfo != null)
            Attach(bubbleInfo.mParentNode, bubbleInfo.mBubbleLocal, bubbleInfo.mBubblePos, bubbleInfo.mStrTips);
    }
    /// <summary>
    /// 气泡显示，从父节点bubbleTips节点下控制
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="bubbleLocal"></param>
    /// <param name="bubblePos"></param>
    /// <param name="strTips"></param>
    void Attach(Transform parentNode, Vector3 bubbleLocal, BubblePos bubblePos, string strTips)
    {
        m_BubbleTips.gameObject.SetActive(true);
        m_BubbleTips.parent = parentNode;
        m_BubbleTips.localPosition = bubbleLocal;
        // Setting the parent property keeps the world scale, so the local scale is set back to one
        // afterwards.
        m_BubbleTips.localScale = Vector3.one;
        //设置气泡文本
        float x_pos = bubblePos == BubblePos.TL || bubblePos == BubblePos.BL ? -70 : 70;
        float y_pos = bubblePos == BubblePos.TL || bubblePos == BubblePos.TR ? 90 : -90;
        m_BubbleBegin.localPosition = Vector3.zero;
        m_BubbleEnd.localPosition = new Vector3(x_pos, y_pos, 0);

        m_BubbleText.text = strTips;
        //开始动画
        m_BubbleFSM.SendEvent("movepaopao");
    }
    /// <summary>
    /// 气泡消失，变成原来父节点下
    /// </summary>
    void Dettach()
    {
        //当父节点为自己，默认被卸载，不需要操作
        if (m_BubbleTips.parent != transform)
        {
            m_BubbleTips.parent = transform;
            m_BubbleTips.localPosition = Vector3.zero;
            m_BubbleBegin.localPosition = Vector3.zero;
            m_BubbleEnd.localPosition = Vector3.zero;
            m_BubbleText.text = string.Empty;
            m_BubbleTips.gameObject.SetActive(false);
        }
    }
}
