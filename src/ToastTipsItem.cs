/*
 * Drives one toast. PrepareToast sets the text, grows both background sprites to fit it, places
 * the item at the anchor plus offset, and pushes it back inside the camera's screen. StartTween
 * then plays the alpha tween after the info's delay. When that tween finishes, OnFinishShow hands
 * the item to the owning ToastTipsControl, whose RecycleItem calls ResetState to run the finish
 * callback and stop movement. Awake must run before PrepareToast, because it records the base
 * background scale that ResizeBG adds to.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// 控制一个提示物体的属性
/// </summary>
public class ToastTipsItem : MonoBehaviour
{
    #region 绑定的变量

    /// <summary>
    /// 文本显示对象
    /// </summary>
    [SerializeField]
    UILabel m_LblTips = null;

    /// <summary>
    /// 文本背景
    /// </summary>
    [SerializeField]
    UISprite m_SprBg = null;

    /// <summary>
    /// 文本背景复制
    /// </summary>
    [SerializeField]
    UISprite m_SprBgCopy = null;

    /// <summary>
    /// 透明度变化
    /// </summary>
    [SerializeField]
    TweenAlphaEx m_TweenAlpha = null;

    #endregion

    #region 内部变量

    /// <summary>
    /// 父物体
    /// </summary>
    ToastTipsControl m_ToastCtrl = null;

    /// <summary>
    /// 飘窗显示完毕之后的回调
    /// </summary>
    OnFinishToast m_OnFinishToast =null;

    /// <summary>
    /// 透明度变化延迟（飘窗存在时长）
    /// </summary>
    float m_Delay = 0;

    /// <summary>
    /// 文本框在空文本时的初始大小
    /// </summary>
    Vector3 m_OriScaleBg = Vector3.zero;

    #endregion

    #region 属性

    /// <summary>
    /// 获取背景的物理高度
    /// </summary>
    public float BgHeight
    {
        // Reads the y scale that ResizeBG set, so it reflects the current text only after
        // PrepareToast.
        get
        {
            return m_SprBg.cachedTransform.localScale.y;
        }
    }

    #endregion

    #region unity life

    /// <summary>
    /// Disabling the tween keeps it from playing when the item is activated. It runs only after
    /// StartTween, and its finish handler recycles the item.
    /// </summary>
    void Awake()
    {
        GlobalFunc.SetFont(gameObject);

        m_OriScaleBg = m_SprBg.cachedTransform.localScale;
        m_TweenAlpha.enabled = false;
        m_TweenAlpha.onFinished = OnFinishShow;
    }

    #endregion

    #region public methods

    /// <summary>
    /// 重置续播状态，回收本物体时候调用
    /// </summary>
    public void ResetState()
    {
        //完成回调标记
        if (null != m_OnFinishToast)
        {
            // The callback field is cleared before the callback is invoked. It therefore runs at
            // most once per toast, even if ResetState is reached again from inside the callback or
            // by a later recycle.
            OnFinishToast onFinish = m_OnFinishToast;
            m_OnFinishToast = null;
            onFinish();
        }

        // Stops any pending moveto from TweenMove, so a reused item does not keep drifting toward
        // an earlier target after being zeroed below.
        m_TweenAlpha.Reset();
        iTween.Stop(gameObject, "moveto");

        //位置重置到0
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 准备显示，显示之前调用
    /// </summary>
    /// <param name="info">飘窗信息</param>
    /// <param name="trans">显示位置</param>
    /// <param name="ctrl">飘窗物体父物体</param>
    public void PrepareToast(ToastTipInfo info, Transform trans, ToastTipsControl ctrl)
    {
        // Stored before the null check because BoundJudge and OnFinishShow both go through the
        // controller.
        m_ToastCtrl = ctrl;

        if (null != info)
        {
            m_OnFinishToast = info.m_OnFinishToast;
            // Order matters here. The text must be set before ResizeBG measures it, and SetOffset
            // must run before BoundJudge, which reads the resulting world position.
            m_Delay = info.m_Delay;

            //这里需要在文本之前设置坐标，这样 ResizeBG 调整大小及确定边界的时候是正确的
            Vector3 offset = (Vector3)(info.m_TipsOffset);

            //设置文本
            m_LblTips.text = info.m_Tips;

            //重新设置背景
            ResizeBG();

            //设置偏移
            SetOffset(trans, offset);

            //防越界
            BoundJudge();
        }
        else
        {
            Debug.LogError("ToastTipsItem.ShowToast.data can not be null");
        }
    }

    /// <summary>
    /// 播放渐变
    /// </summary>
    public void StartTween()
    {
        // The delay is how long the toast stays fully visible before it fades.
        m_TweenAlpha.delay = m_Delay;
        m_TweenAlpha.Play(true);
    }

    /// <summary>
    /// 移动本物体
    /// </summary>
    /// <param name="offset">移动偏移量</param>
    public void TweenMove(Vector3 offset)
    {
        // The target is built from the current local position. If an earlier move is still
        // running, the new target is offset from the mid-tween position, so the stacked moves add
        // up.
        Vector3 vect = transform.localPosition + offset;
        Hashtable ht = iTween.Hash("delay", 0.01f, "position", vect, "islocal", true, "time", 1f);
        iTween.MoveTo(gameObject, ht);
    }

    #endregion

    #region private methods

    /// <summary>
    /// 根据字符串像素计算背景应有的物理大小
    /// </summary>
    private void ResizeBG()
    {
        Vector3 vect = m_LblTips.cachedTransform.localScale;
        vect.z = 0;

        // Example: a label scale of (20,20,1) and a printed size of (10,1.2) give (200,24,0).
        // Added to a base scale of (20,10,1), that sets both backgrounds to (220,34,1).
        Vector2 printedSize = m_LblTips.font.CalculatePrintedSize(m_LblTips.text, m_LblTips.supportEncoding, m_LblTips.symbolStyle);

        Vector3 size = Vector3.Scale(vect, printedSize);

        Vector3 size_add = m_OriScaleBg + size;

        //设置毛玻璃的大小
        m_SprBg.cachedTransform.localScale = size_add;
        //设置拷贝毛玻璃的大小
        m_SprBgCopy.cachedTransform.localScale = size_add;

    }   
    
    /// <summary>
    /// 设置偏移量，相当于局部坐标
    /// </summary>
    /// <param name="trans">锚点的 Transform</param>
    /// <param name="offset">偏移量</param>
    private void SetOffset(Transform trans, Vector3 offset)
    {
        if (null != trans)
        {
            // The offset is a point in the anchor's local space, so anchor rotation and scale also
            // apply to it.
            Vector3 vect = trans.TransformPoint(offset);
            transform.position = vect;
        }
        else
        {
            Debug.Log("ToastTipsControl.SetOffset.trans can not be null");
        }
    }
    
    /// <summary>
    /// 防止物体飘出图片的判断
    /// </summary>
    private void BoundJudge()
    {
        // Computes the background's corners in local space as its local position plus or minus
        // half its scale, then converts them to screen pixels. If a corner falls outside [0,width]
        // or [0,height], the item's screen center is shifted by the overflow; for example, a left
        // corner at x = -30 shifts it by +30. Left and bottom are checked first, so a background
        // larger than the screen stays clipped on the right or top.
        Camera cam = m_ToastCtrl.ToastCamera;
        float wid = cam.pixelWidth;
        float hei = cam.pixelHeight;

        //背景相对于物体偏移的一半
        Vector3 hfSize = m_SprBg.cachedTransform.localScale / 2;
        hfSize.z = 0;

        //背景相对于中心的偏移
        Vector3 center_offset = m_SprBg.cachedTransform.localPosition;
        center_offset.z = 0;

        //背景的左下角和右上角
        Vector3 leftDown = center_offset - hfSize;
        Vector3 rightTop = center_offset + hfSize;

        //世界坐标
        Vector3 wldLD = transform.TransformPoint(leftDown);
        Vector3 wldRT = transform.TransformPoint(rightTop);

        //屏幕坐标
       Vector3 scrLD = cam.WorldToScreenPoint(wldLD);
        Vector3 scrRT = cam.WorldToScreenPoint(wldRT);

        //中心点
        Vector3 center = transform.position;
        center.z = 0;

        // The screen point's z is kept as depth, so ScreenToWorldPoint maps the shifted center
        // back onto the same depth plane.
        Vector3 scrCenter = cam.WorldToScreenPoint(center);

        Vector3 offset_move = Vector3.zero;

        if (scrLD.x < 0)
        {
            offset_move.x = -scrLD.x;
        }
        else if (scrRT.x > wid)
        {
            offset_move.x = wid - scrRT.x;
        }

        if (scrLD.y < 0)
        {
            offset_move.y = -scrLD.y;
        }
        else if (scrRT.y > hei)
        {
            offset_move.y = hei - scrRT.y;
        }

        //设置物体的偏移量
        Vector3 wldPos = cam.ScreenToWorldPoint(scrCenter + offset_move);
        transform.position = wldPos;
    }

    #endregion

    #region callbacks

    /// <summary>
    /// 显示完毕之后的回调
    /// </summary>
    /// <param name="tween"></param>
    private void OnFinishShow(UITweener tween)
    {
        m_ToastCtrl.RecycleItem(this);
    }

    #endregion

}
