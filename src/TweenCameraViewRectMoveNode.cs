/*
 * A serializable tween step that moves one part of a camera in a straight line from m_nFrom to
 * m_nTo over m_nTime seconds. The part can be a viewport rect x, y, width or height, or the
 * camera's local x or y position. Call InitNode with the camera first, then Play, then DoUpdate
 * every frame until IsPlayering turns false.
 */
using UnityEngine;

/// <summary>
/// 输出摄像机视口的位置变化
/// </summary>
[System.Serializable]
public class TweenCameraViewRectMoveNode
{
    [SerializeField]
    CameraRectPart m_eCameraRectPart = CameraRectPart.RectX;//坐标变化类型
    [SerializeField]
    float m_nFrom;//输出值范围0.0f - 1.0f         
    [SerializeField]
    float m_nTo;//输出值范围0.0f - 1.0f 

    [SerializeField]
    float m_nTime;//持续时间
    Camera m_Camera;//摄像机
    bool m_isPlayering = false;//是否正在进行渐变动画
    float m_nVector = 0f;//计算输出值的向量
    float m_nCurValue = 0f;//当前值
    float m_nSpeed = 0f;//速度
    /// <summary>
    /// 是否正在进行渐变动画
    /// </summary>
    public bool IsPlayering
    {
        get { return m_isPlayering; }
    }
    /// <summary>
    /// 初始化节点
    /// </summary>
    /// <param name="camera"></param>
    public void InitNode(Camera camera)
    {
        m_Camera = camera;
    }

    /// <summary>
    /// 播放
    /// </summary>
    public void Play()
    {
        // Equal from and to values give -1 with a speed of 0, so the first DoUpdate ends the tween
        // right away.
        m_nVector = (m_nTo - m_nFrom) > 0f ? 1 : -1;
        m_nCurValue = m_nFrom;
        ChangeCameraRectValue(m_nFrom);
        // The speed is in units per second: from 0 to 0.5 over 2 s gives 0.25 per second.
        m_nSpeed = Mathf.Abs(m_nTo - m_nFrom) / m_nTime;
        m_isPlayering = true;
    }

    /// <summary>
    /// 根据渐变类型 改变UI视口坐标
    /// </summary>
    /// <param name="nValue"></param>
    private void ChangeCameraRectValue(float nValue)
    {
        // The range test expects PosX and PosY to be neighboring enum values. Position parts
        // change only the local position, and the rect below is then written back unchanged.
        if ((byte)m_eCameraRectPart >= (byte)(CameraRectPart.PosX) && (byte)m_eCameraRectPart <= (byte)(CameraRectPart.PosY))
        {
            Vector3 vec3 = m_Camera.transform.localPosition;
            switch (m_eCameraRectPart)
            {
                case CameraRectPart.PosX:
                    vec3.x = nValue;
                    break;
                case CameraRectPart.PosY:
                    vec3.y = nValue;
                    break;
                default:
                    break;
            }

            m_Camera.transform.localPosition = vec3;
        }

        Rect rect = m_Camera.rect;
        switch (m_eCameraRectPart)
        {
            case CameraRectPart.RectX:
                rect.x = nValue;
                break;
            case CameraRectPart.RectY:
                rect.y = nValue;
                break;
            case CameraRectPart.RectW:
                rect.width = nValue;
                break;
            case CameraRectPart.RectH:
                rect.height = nValue;
                break;
            default:
                break;
        }

        m_Camera.rect = rect;

    }

    /// <summary>
    /// 在Update()方法时调用
    /// </summary>
    public void DoUpdate()
    {
        if (!m_isPlayering)
            return;
        // Overshoot is clamped to m_nTo so the last frame lands exactly on the target. At 0.25 per
        // second with deltaTime 0.1, 0.49 becomes 0.515 and is cut back to 0.5.
        m_nCurValue += m_nVector * m_nSpeed * Time.deltaTime;
        if (m_nVector > 0)
        {
            if (m_nCurValue >= m_nTo)
            {
                m_nCurValue = m_nTo;
                m_isPlayering = false;
            }
        }
        else
        {
            if (m_nCurValue <= m_nTo)
            {
                m_nCurValue = m_nTo;
                m_isPlayering = false;
            }
        }

        ChangeCameraRectValue(m_nCurValue);
    }
}
