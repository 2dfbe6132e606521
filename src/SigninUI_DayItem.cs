/*
 * One cell of the sign-in grid. It shows the reward's duration label, a signed marker, a need-sign
 * highlight with a particle effect, and a VIP tag. InitItem stores the cell's grid index, its
 * SigninParam and the owning SigninUI_Control, then sets the label and tags from the param.
 * UpdateTags can be called again later to retag the cell after a sign-in. A click forwards the
 * stored index to SigninUI_Control.RequestSign.
 */
using UnityEngine;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;

public class SigninUI_DayItem : DragpanelItem {
	
	[SerializeField]
	private UILabel m_lblValidTime;
	
	[SerializeField]
	private GameObject m_ItemIcon;
	
	[SerializeField]
	private GameObject m_Signed;
	
	[SerializeField]
	private GameObject m_Signin;
	
	[SerializeField]
	private GameObject m_VIPDouble;
	
	[SerializeField]
	private GameObject m_VIPForever;
	
	[SerializeField]
	private Transform m_NewGuideDock;
	
	[SerializeField]
	private Transform m_NewGuideDockTL;
	
	[SerializeField]
	private Transform m_NewGuideDockBR;
	
	[SerializeField]
    private CreatePrefab m_EffectPrefab;
	
	/// <summary>
	/// Acts only when the value changes, so the effect prefab is not created twice or released when
	/// it is already off. It toggles the m_Signin object and the particle effect together.
	/// </summary>
	public bool IsShowSigninEffect
    {
        set
        {
            if (value != m_IsShowSigninEffect)
            {
                m_Signin.SetActive(value);
                m_IsShowSigninEffect = value;
                ShowParticleEffect = value;
            }
        }
    }
	
	/// <summary>
	/// True creates an instance of the effect prefab; false releases it.
	/// </summary>
	private bool ShowParticleEffect
    {
        set
        {
            if (value)
            {
                m_EffectPrefab.CreateItemPrefab();
            }
            else
            {
                m_EffectPrefab.ReleaseItem();
            }
        }
    }
	
	//ui control for interactive
    private SigninUI_Control m_SigninUIControl;
	/// <summary>
	/// These stay at -1 and None until InitItem runs.
	/// </summary>
	private int m_DayItemIndex = -1;
    private SigninParam m_SigninAward = null;
    private SigninState m_SigninState = SigninState.None;
    private SigninRewardType m_AwardType = SigninRewardType.None;
    private bool m_IsShowSigninEffect = false;
	
	public void InitItem(int id, SigninParam award, SigninUI_Control control)
    {
        m_SigninUIControl = control;
        m_DayItemIndex = id;
        m_SigninAward = award;

        // With a null award, m_SigninState and m_AwardType keep whatever values they already held.
        if (m_SigninAward != null)
        {
            m_SigninState = award.m_SigninState;
            m_AwardType = award.m_RewardType;
        }
		
        UpdateLabels();
        //update ui
        UpdateTags(m_SigninState);
		
    }

    /// <summary>
    /// Every call first resets all tags to a common baseline. Signed days then hide the icon and
    /// time label and show the signed mark, NeedSign turns on the highlight, NotYet keeps the
    /// baseline, and any other state is logged.
    /// </summary>
    public void UpdateTags(SigninState state)
    {
        InitAllTags();

        if (state == SigninState.FullSign || state == SigninState.PartSign)
        {
            m_ItemIcon.SetActive(false);
            m_lblValidTime.gameObject.SetActive(false);
            m_Signed.SetActive(true);

        }
        else if (state == SigninState.NeedSign)
        {
            IsShowSigninEffect = true;

        }
        else if (state != SigninState.NotYet)
        {
            Debug.LogError("ID:" + m_DayItemIndex + ",Signin state error , please check the state:" + state.ToString());
        }
		
        // The VIP tag appears only on unsigned days with a VIP level above 0. Clothing gets the
        // "forever" tag and other valid types get the "double" tag; None and Error types are only
        // logged.
        if (state != SigninState.FullSign && state != SigninState.PartSign)
        {
            if (m_SigninAward != null)
            {
                uint lVipLevel = m_SigninAward.m_nVipLevel;
                if (lVipLevel > 0)
                {
                  
					if (m_AwardType == SigninRewardType.Cloth)
                    {
                        m_VIPForever.SetActive(true);
                        UILabel lVipForeverLabel = m_VIPForever.gameObject.GetComponentInChildren<UILabel>();
                        if (lVipForeverLabel != null)
                        {
                            lVipForeverLabel.text = SystemTips.GetTipsContent("Signin_VIPForever", string.Empty, lVipLevel.ToString());
                        }
                    }
                    else if (m_AwardType == SigninRewardType.None)
                    {
                        Debug.LogError("Sign Item id; " + m_DayItemIndex + ", None thing reward");
                    }
                    else if (m_AwardType == SigninRewardType.Error)
                    {
                        Debug.LogError("Sign Item id; " + m_DayItemIndex + ", More than one kind of reward");
                    }
                    else
                    {
                        m_VIPDouble.SetActive(true);

                        UILabel lVipDoubleLabel = m_VIPDouble.gameObject.GetComponentInChildren<UILabel>();
                        if (lVipDoubleLabel != null)
                        {
                            lVipDoubleLabel.text = SystemTips.GetTipsContent("Signin_VIPDouble", string.Empty, lVipLevel.ToString());
                        }
                    }
                }
            }
        }
    }
    
    
    private void InitAllTags()
    {
        m_ItemIcon.SetActive(true);
        m_lblValidTime.gameObject.SetActive(true);
        m_Signed.SetActive(false);
        // Going through the property releases the effect only if it was on.
        IsShowSigninEffect = false;        
        m_VIPDouble.SetActive(false);
        m_VIPForever.SetActive(false);
    }

    private void UpdateLabels()
    {
        if (m_SigninAward != null)
        {
            SigninRewardType lType = m_SigninAward.m_RewardType;
			// Only clothing shows a duration; every other type clears the label text the item
			// already had.
			if (lType == SigninRewardType.Cloth)
            {
                RewardItemElem lItem = m_SigninAward.m_Item;
                if (lItem != null)
                {
                    m_lblValidTime.text = GetRewardValidString(lItem);
                }
                else
                {
                    Debug.LogError("Cloth item is null, please check id" + m_DayItemIndex);
                }
            }
            else
            {
                m_lblValidTime.text = string.Empty;
            }
            
        }
        else
        {
            Debug.LogError("Award not find, please check id" + m_DayItemIndex);
        }
    }
    

    /// <summary>
    /// Unlike the window's two-unit format, only the largest non-zero unit is shown. For 0 days, 3
    /// hours and 20 minutes the result is "3" plus the hour text. An all-zero time falls through to
    /// seconds, -1 gives "forever" and any other negative value gives an empty string.
    /// </summary>
    private string GetRewardValidString(RewardItemElem item)
    {
        string lMatuneString = string.Empty;
        if (item != null)
        {
            int lMatune = item.m_nMatune;
            if (lMatune >= 0)
            {
                GameTime lTime = new GameTime(lMatune);
                if (lTime.Day > 0)
                {
                    lMatuneString = lTime.Day + SystemTips.GetTipsContent("ItemBag_Day");
                    
                }
                else if (lTime.Hour > 0)
                {
                    lMatuneString = lTime.Hour + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else if(lTime.Minute > 0)
                {
                    lMatuneString = lTime.Minute + SystemTips.GetTipsContent("ItemBag_Minute");
                }
                else
                {
                    lMatuneString = lTime.Second + SystemTips.GetTipsContent("ItemBag_Second");
                }
            }
            else if (lMatune == -1)
            {
                lMatuneString = SystemTips.GetTipsContent("ItemBag_Forever");
            }
        }
        else
        {
            lMatuneString = string.Empty;
        }
        return lMatuneString;
    }
    
	
    
	private void OnClickDay()
    {
        if (m_SigninUIControl != null)
        {
            // The index sent is the grid position given to InitItem, which RequestSign reads as a
            // list index.
            m_SigninUIControl.RequestSign(m_DayItemIndex);
        }
        else
        {
            Debug.LogError("Signin UI Control is null, please check id");
        }
    }
}
