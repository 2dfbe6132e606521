/*
 * Shows the text label for one star level in the activity panel. SetInfo stores the level and the
 * owning activity UI, then alternates the icon, label and background layout between even and odd
 * levels. It shows the slot only once the activity has passed that level. A click on the
 * description forwards the level to the owner's star reward tips.
 */
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Data.Tips;

/*
 * 星级星级文本格子
 */
public class DanceGroupHanllUI_ActivityStarResItem :MonoBehaviour 
{
    #region Fields

    /// <summary>
    /// 星级图片精灵
    /// </summary>
    [SerializeField]
    UISprite m_StarIconSprite; 
    /// <summary>
    /// 星级奖励信息
    /// </summary>
    [SerializeField]
    UILabel m_DesLabel;
    //星级描述背景
    [SerializeField]
    UISprite m_BgSprite;

    /// <summary>
    /// Assigned by SetInfo; OnDesClick depends on it being set first.
    /// </summary>
    [HideInInspector]
    public MyDanceGroupUI_Activity m_Control;
    [HideInInspector]
    public ushort m_nStarLevel;//星级 

    #endregion Fields
    #region Methods

    void OnDesClick()
    {
        m_Control.ShowStarResTips(m_nStarLevel);
    }

    /// <summary>
    /// 设置星级
    /// </summary>
    /// <param name="nStarLevel"></param>
    /// <param name="control"></param>
    public void SetInfo(ushort nStarLevel, MyDanceGroupUI_Activity control, DanceGroupActivityStarBaseInfo info)
    {
        m_nStarLevel = nStarLevel;
        m_Control = control;

        //依据不同的奇数偶数来计算对应的坐标
        if(0 == m_nStarLevel % 2)
        {
            m_StarIconSprite.cachedTransform.localPosition = new Vector3(-80.0f, 0.0f, -1.0f);
            m_DesLabel.cachedTransform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
            m_BgSprite.cachedTransform.localPosition = Vector3.zero;
        }
        else
        {
            m_StarIconSprite.cachedTransform.localPosition = new Vector3(48.0f, 0.0f, -1.0f);
            m_DesLabel.cachedTransform.localPosition = new Vector3(-40.0f, 0.0f, -5.0f);
            m_BgSprite.cachedTransform.localPosition = new Vector3(-40.0f, 0.0f, 0.0f);
        }
        
        // Visible only for levels strictly below the activity's current star level; for example,
        // at current level 3, levels 1 and 2 show and level 3 hides.
        if (MyDanceGroupData.m_activityInfo.m_nStarLevel > m_nStarLevel)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }

        // A null info leaves the label's previous text in place.
        if (null != info)
        {
            m_DesLabel.text = info.m_strName;
        }
    }
    #endregion Methods
}
