/*
 * One indicator dot: exposes its checkbox and the index set through SetPicSpotIndex, for whatever
 * highlights the current picture.
 */
using UnityEngine;

/// <summary>
/// 功能说明：
/// 摩法星愿抽奖 奖品轮播时当前显示图片的提示光点 单个光点
/// </summary>
public class LanternPictureSpotItem : MonoBehaviour
{
    [SerializeField]
    private UICheckboxExtern m_Checkbox;

    // 当前是第几个光点
    private int m_nSpotIndex = 0;

    public UICheckboxExtern PicSpotRadio
    {
        get { return m_Checkbox; }
    }
    
    public int PicSpotIndex
    {
        get { return m_nSpotIndex; }
    }

    // 设置第几个光点
    public void SetPicSpotIndex(int index)
    {
        m_nSpotIndex = index;
    }
}
