/*
 * Holds one screen's settings for a function guide and passes them, when ShowGuide is called, to
 * the shared FunctionGuide under DynamicPrefabMgr.Instance. The display type selects one of five
 * calls: a plain dialog, a dialog with an arrow, or one of three types that also mark a rectangle
 * for a finger, a long press or an arrow over the blocking mask. For those three types, the
 * corners are converted from world to screen coordinates with m_Camera before the call.
 */
using UnityEngine;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Prefab;

/// <summary>
/// 功能引导
/// </summary>
public class FunctionGuideDock : MonoBehaviour
{
    /// <summary>
    /// 引导界面显示类型
    /// </summary>
    public FunctionGuideShowType m_GuideDockType = FunctionGuideShowType.Dialog;

    /// <summary>
    /// 箭头的Transform
    /// </summary>
    public Transform m_TransGuideArrow = null;

    /// <summary>
    /// 手指点击矩形范围的相机
    /// (用WorldToScreenPoint转换坐标, 再用0-1坐标的转换算法来计算)
    /// </summary>
    public Camera m_Camera = null;
    /// <summary>
    /// 左上角
    /// </summary>
    public Transform m_TransTL = null;
    /// <summary>
    /// 右下角
    /// </summary>
    public Transform m_TransBR = null;
    /// <summary>
    /// 箭头的朝向
    /// </summary>
    public GuideArrowDir m_ArrowDir = GuideArrowDir.None;
    /// <summary>
    /// 箭头的层次
    /// </summary>
    public GameLayer m_ArrowLayer = GameLayer.NONE;

    /// <summary>
    /// 是否显示遮罩
    /// </summary>
    public bool m_ShowBloking = true;
    /// <summary>
    /// 游戏配置不同对话框偏移
    /// </summary>
    public bool m_UseOwnOffset;
    /// <summary>
    /// 偏移相对同名背景
    /// </summary>
    public Vector3 m_Offset = Vector3.zero;
    /// <summary>
    /// This offset is passed only to the dialog-with-arrow call.
    /// </summary>
    public Vector3 m_GuideArrowOffset = Vector3.zero;


    public void ShowGuide(string tips, bool canStop, IFunctionHandler handler = null, string addTxt = null)
    {
        if (m_GuideDockType == FunctionGuideShowType.Dialog)
        {
            // The plain dialog uses neither the arrow transform, its direction and layer, nor the
            // blocking flag.
            DynamicPrefabMgr.Instance.FunctionGuide.ShowGuide(tips, canStop, handler, addTxt, m_UseOwnOffset, m_Offset);
        }
        else if (m_GuideDockType == FunctionGuideShowType.DialogWithArrow)
        {
            DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(tips, canStop, handler,
                m_TransGuideArrow, m_ArrowDir, m_ArrowLayer,
                addTxt, m_UseOwnOffset, m_Offset, m_ShowBloking, m_GuideArrowOffset);
        }
        else
        {
            // A corner stays at the zero vector when the camera or its corner transform is not
            // set. WorldToScreenPoint gives pixel x and y, with the distance from the camera in z.
            Vector3 vTL = Vector3.zero;
            Vector3 vBR = Vector3.zero;
            if (m_Camera != null)
            {
                if (m_TransTL != null)
                {
                    vTL = m_Camera.WorldToScreenPoint(m_TransTL.position);
                }
                if (m_TransBR != null)
                {
                    vBR = m_Camera.WorldToScreenPoint(m_TransBR.position);
                }
            }
            // Any other display type falls through all three checks and shows nothing.
            if (m_GuideDockType == FunctionGuideShowType.DialogWithFinger)
            {
                DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithFinger(tips, canStop, handler,
                    m_TransGuideArrow, vTL, vBR, m_ArrowDir, m_ArrowLayer, m_UseOwnOffset, m_Offset);
            }
            else if (m_GuideDockType == FunctionGuideShowType.DialogWithLongPress)
            {
                DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithLongPress(tips, canStop, handler,
                    m_TransGuideArrow, vTL, vBR, m_ArrowDir, m_ArrowLayer, m_UseOwnOffset, m_Offset);
            }
            else if (m_GuideDockType == FunctionGuideShowType.DialogWithArrowInBlocking)
            {
                DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrowInBlocking(tips, canStop, handler,
                    m_TransGuideArrow, vTL, vBR, m_ArrowDir, m_ArrowLayer, m_UseOwnOffset, m_Offset);
            }
        }
    }
}
