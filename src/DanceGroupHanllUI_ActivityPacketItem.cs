/*
 * Drives one star slot of the dance group activity bar: its progress label, the shrinking stick
 * with a fire effect at its tip, the star and packet icons, and the claimed marker. InitStarInfo
 * must run first, because it stores the owning MyDanceGroupUI_Activity, the star level and the
 * target value, and captures the stick's original scale and the fire's original position. It reads
 * the shared MyDanceGroupData.m_activityInfo to pick one of three looks: a passed level, the
 * current level or a future level. ResetPower, ShowPacketIcon and CalStickPer then update the same
 * widgets. A packet click either opens the reward window or hands the star level back to the
 * owning activity UI.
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
 * 可以打开礼包的星级栏格子
 */
public class DanceGroupHanllUI_ActivityPacketItem : MonoBehaviour
{
    #region Fields

    [SerializeField]
    UISprite m_IconSprite;
    [SerializeField]
    UISprite m_StarIconSprite;
    [SerializeField]
    UISprite m_StarEffectIconSprite;
    [SerializeField]
    UILabel m_ProgressLabel;
    [SerializeField]
    UISprite m_StarStickSP;
    [SerializeField]
    Transform m_FireTF;
    [SerializeField]
    GameObject m_FireEffectObj;
    [SerializeField]
    GameObject m_StarActionObj;
    [SerializeField]
    UILabel m_HasGainReward;

    /// <summary>
    /// 目标值
    /// </summary>
    ushort m_nTotalValue;
    /// <summary>
    /// Star level this slot represents; it is compared against the activity's current star level
    /// and looked up in the reward and open-packet collections.
    /// </summary>
    ushort m_nStarLevel;
    MyDanceGroupUI_Activity m_Control;
    /// <summary>
    /// Zero until the first InitStarInfo call, which uses that zero as a "not captured yet" marker.
    /// </summary>
    Vector3 m_nOriginScale = Vector3.zero;
    Vector3 m_fireEffectOriginPos = Vector3.zero;

    #endregion Fields
    #region Methods

    void Awake()
    {
        // Only the GetRootScale result is applied to the star action object; the action object
        // then starts hidden, as does the claimed marker.
        Vector3 nScale = m_StarActionObj.transform.localScale;
        nScale = CommonFunc.GetRootScale(m_StarActionObj);
        m_StarActionObj.transform.localScale = nScale;
        m_StarActionObj.SetActive(false);
        m_HasGainReward.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the reward window only while the packet icon sprite is enabled and the activity's star
    /// level is at or below this slot's level; in every other case the star level goes to the
    /// owning activity UI.
    /// </summary>
    void OnOpenPacket()
    {
        if (null != m_Control)
        {
            if (MyDanceGroupData.m_activityInfo != null)
            {
                if (m_IconSprite.enabled
                    && MyDanceGroupData.m_activityInfo.m_nStarLevel <= m_nStarLevel)
                {
                    //获得奖励界面
                    if (MyDanceGroupData.m_activityInfo.m_packetRewardList.ContainsKey(m_nStarLevel))
                    {
                        RewardWndParam param = new RewardWndParam();
                        param.m_type = RewardWndType.DanceGroupActivityReward;
                        param.m_str = string.Empty;
                        param.SetReward(MyDanceGroupData.m_activityInfo.m_packetRewardList[m_nStarLevel]);
                        UIMgr.ShowUISync(UIFlag.ui_reward, param);
                    }
                    else
                    {
                        Debug.LogWarning("Current starLevel reward item list should not be null.");
                    }
                }
                else
                {
                    m_Control.OnOpenPacket(m_nStarLevel);
                }
            }
            else
            {
                Debug.Log("Open Dance Group Activity Packet Error: info is null");
            }
        }
        else
        {
            Debug.LogError("DanceGroupHallActivityPacketItem MyDanceGroupUI_Activity can not be null.");
        }
    }

    /// <summary>
    /// 初始化星级信息
    /// </summary>
    /// <param name="starInfo"></param>
    /// <param name="control"></param>
    public void InitStarInfo(DanceGroupActivityStarBaseInfo starInfo, MyDanceGroupUI_Activity control)
    {
        if (null == starInfo)
        {
            Debug.LogError("Init dance hall star info failed." +
                "DanceGroupActivityStarBaseInfo  can not be null.");
            return;
        }

        m_Control = control;
        m_nStarLevel = starInfo.m_nStarLevel;
        m_nTotalValue = starInfo.m_nProgressValue;

        // Captures the originals once, so a later re-init after CalStickPer has shrunk the stick
        // does not record the shrunk scale as the original.
        if(Vector3.zero == m_nOriginScale)
        {
            m_nOriginScale = m_StarStickSP.cachedTransform.localScale;
            m_fireEffectOriginPos = m_FireEffectObj.transform.localPosition;
        }

        // For example, star level 3 gives sprite name "star03".
        m_StarIconSprite.spriteName = "star0" + m_nStarLevel.ToString();
        m_StarEffectIconSprite.spriteName = "star0" + m_nStarLevel.ToString();
        string strStarValue = m_nTotalValue.ToString();
        // MyDanceGroupData.m_activityInfo must already be set here, because it is read without a
        // null check.
        string strPowerValue = MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue.ToString();


        // Passed levels show full progress (e.g. "120/120") and hide the star, stick and fire; the
        // current level shows live power against the target; future levels show "0/target" with an
        // unshrunk stick.
        if (starInfo.m_nStarLevel < MyDanceGroupData.m_activityInfo.m_nStarLevel)
        {
            m_ProgressLabel.text = strStarValue + "/" + strStarValue;
            m_FireTF.gameObject.SetActive(false);
            m_StarIconSprite.gameObject.SetActive(false);
            m_StarStickSP.gameObject.SetActive(false);
            CalStickPer(false);
        }
        else if (starInfo.m_nStarLevel == MyDanceGroupData.m_activityInfo.m_nStarLevel)
        {
            m_ProgressLabel.text = strPowerValue + "/" + strStarValue;
            m_StarIconSprite.gameObject.SetActive(true);
            m_FireTF.gameObject.SetActive(true);
            m_StarStickSP.gameObject.SetActive(true);
            CalStickPer(true);
            
        }
        else
        {
            m_ProgressLabel.text = "0/" + strStarValue;

            m_StarIconSprite.gameObject.SetActive(true);
            m_FireTF.gameObject.SetActive(false);
            m_StarStickSP.gameObject.SetActive(true);
            CalStickPer(false);
        }

        //是否已经是领取了
        m_HasGainReward.gameObject.SetActive(false);
        // Linear scan of the claimed star levels; a match shows the claimed marker, and the loop
        // stops at the first hit.
        int k = 0;
        for (int n = MyDanceGroupData.m_activityInfo.m_openPacketList.Count; k < n; ++k)
        {
            if (MyDanceGroupData.m_activityInfo.m_openPacketList[k] == m_nStarLevel)
            {
                m_HasGainReward.gameObject.SetActive(true);
                break;
            }
        }
        ShowStarObject(false);
    }

    /// <summary>
    /// 重置星数
    /// </summary>
    /// <param name="nPowerValue"></param>
    public void ResetPower(uint nPowerValue)
    {
        // The label uses the passed value, but CalStickPer(true) sizes the stick from the shared
        // m_nCurrentPowerValue, not from nPowerValue.
        m_ProgressLabel.text = nPowerValue.ToString() + "/" + m_nTotalValue.ToString();

        // The fire only reappears when the stick is visible.
        if(m_StarStickSP.gameObject.activeSelf
            && !m_FireTF.gameObject.activeSelf)
        {
            m_FireTF.gameObject.SetActive(true);
        }

        CalStickPer(true);
    }

    /// <summary>
    /// 显示礼包图标
    /// </summary>
    public void ShowPacketIcon()
    {
        m_StarIconSprite.gameObject.SetActive(false);
        m_IconSprite.gameObject.SetActive(true);

        m_FireTF.gameObject.SetActive(false);
        m_StarStickSP.gameObject.SetActive(false);
        m_StarActionObj.gameObject.SetActive(true);

        // The stick was just hidden, so CalStickPer takes its reset branch, and the label reads
        // "target/target".
        ResetPower(m_nTotalValue);
    }

    public void OpenPacket()
    {
        m_HasGainReward.gameObject.SetActive(true);
    }

    /// <summary>
    /// 计算火柴棒的缩放比例以及副本特效
    /// </summary>
    public void CalStickPer(bool bEnable)
    {
        // The stick shrinks by the fraction of the target already reached. For example, power 30
        // and target 120 give fPer 0.75, so with an original y scale of 100 the stick y becomes
        // 75, and the fire moves up by 100 - 75*1.1 = 17.5. When the stick is hidden or bEnable is
        // false, the original scale and fire position are restored.
        if(m_StarStickSP.gameObject.activeSelf
            && bEnable)
        {
            float fN = MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue * 1.0f;
            float fM = m_nTotalValue * 1.0f;
            float fPer = 1.0f - fN / fM;

            Vector3 vScale = new Vector3(m_nOriginScale.x, m_nOriginScale.y, m_nOriginScale.z);

            vScale.y *= (fPer);
            m_StarStickSP.transform.localScale = vScale;
            Vector3 firePos= m_fireEffectOriginPos;
            firePos.y += m_nOriginScale.y-vScale.y*1.1f;
			m_FireEffectObj.transform.localPosition = firePos;
        }
		else 
		{
			m_StarStickSP.cachedTransform.localScale = m_nOriginScale;
			m_FireEffectObj.transform.localPosition = m_fireEffectOriginPos;
		}
    }

    public void ShowStarObject(bool isActive)
    {
        m_StarActionObj.SetActive(isActive);
    }
    #endregion Methods
}
