/*
 * Shows one medal condition row and starts the claim flow. InitGettingItem looks up the reward
 * medal. It builds the item or cloth-effect name list for conditions of those kinds and fills the
 * progress texts and slider. The get button is enabled only when progress is full and the medal
 * has not been claimed. A click checks whether a medal already occupies that medal type's slot,
 * asks the matching yes/no question, and on yes DoGetMedal sends the claim with the condition ID
 * and current scene style.
 */
using System.Collections;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using UnityEngine;

public class MedalUI_GettingMedalItem : MonoBehaviour
{
    //icon
    [SerializeField]
    private MedalGlodIcon m_medalIcon;

    [SerializeField]
    private UILabel m_txtTitle;

    [SerializeField]
    private UILabel m_txtCurrent;

    [SerializeField]
    private UILabel m_txtCondition;

    [SerializeField]
    private UISlider m_processCondition;

    [SerializeField]
    private UIImageButton m_btnGet;

    [SerializeField]
    private UILabel m_txtGet;

	[SerializeField]
	private UILabel m_MediaTypeLabel;

    /// <summary>
    /// Null until InitGettingItem runs, and cleared again by FreeResources. The click handler
    /// refuses to act while it is null.
    /// </summary>
    private MedalConditionInfo m_nCurInfo;

    private MedalInfo m_curMedalInfo;

    #region MonoBehaviour

    private void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    #endregion

    #region Data init

    public void InitGettingItem(MedalConditionInfo mci)
    {
        m_nCurInfo = mci;

        // If the reward medal is unknown, only an error is logged and every label keeps its
        // previous content.
        m_curMedalInfo = MedalData.GetMedalInfo(m_nCurInfo.m_nRewardMedalID);
        if (m_curMedalInfo != null)
        {
            MedalConditionType conditionType =
                MedalData.SwitchConditionType(m_nCurInfo.m_nConditionType);

            m_txtTitle.text = m_curMedalInfo.m_strName;
            //condition
            string strItemName = string.Empty;
            // Each name is followed by the ItemCombine separator. The last character is removed
            // after the loop, which drops a trailing one-character separator.
            if (conditionType == MedalConditionType.BuyItem)
            {
                //取名字
                for (int i = 0; i < m_nCurInfo.m_listItemID.Count; i++)
                {
                    CItemInfo temp = StaticData.ItemDataMgr.GetByID(m_nCurInfo.m_listItemID[i]);
                    if (temp != null)
                    {
                        strItemName += temp.m_strName;
                        strItemName += SystemTips.GetTipsContent("ItemCombine");
                    }
                    else
                    {
                        Debug.LogError("Medal_GettingItem InitGettingItem,CItemInfo == null,ID = " + m_nCurInfo.m_listItemID[i]);
                    }
                }                
            }  
			else if (conditionType == MedalConditionType.ClothEffect)
            {
				//取名字
                for (int i = 0; i < m_nCurInfo.m_listItemID.Count; i++)
                {
					// A missing effect manager skips each ID with a log line, so the name list can
					// end up empty.
					if (StaticData.EffectInfoMgr == null)
					{
						Debug.Log("MedalUI_GettingMedalItem InitGettingItem,StaticData.EffectInfoMgr == null");
						continue;
					}

					if (StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr == null)
					{
						Debug.Log("MedalUI_GettingMedalItem InitGettingItem,StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr == null");
						continue;
					}

					var clothEffectInfo = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(m_nCurInfo.m_listItemID[i]);

					if (clothEffectInfo != null)
					{
						strItemName += clothEffectInfo.m_EffectName;
                        strItemName += SystemTips.GetTipsContent("ItemCombine");
					}
					else
					{
						Debug.LogError("Medal_GettingItem InitGettingItem,ClothEffectInfo == null,ID = " + m_nCurInfo.m_listItemID[i]);
						continue;
					}
				} 
            }

            if (!string.IsNullOrEmpty(strItemName))
            {
                // Removes exactly one character. For example, "A,B," becomes "A,B" when the
                // separator is a single comma.
                strItemName = strItemName.Substring(0, strItemName.Length - 1);
            }
            
            // content
            m_txtCurrent.text = SystemTips.GetTipsContent(
                "Medal_ConCur" + m_nCurInfo.m_nConditionType, new[]
                    {
                        string.Empty,
                        m_nCurInfo.m_nCurProgress.ToString()
                    });

            // Both tip keys end with the numeric condition type. For example, type 5 uses
            // "Medal_ConCur5" and "Medal_Condition5".
            m_txtCondition.text = SystemTips.GetTipsContent(
                "Medal_Condition" + m_nCurInfo.m_nConditionType, new[]
                    {
                        string.Empty,
                        // 前面多一个逗号
                        m_nCurInfo.m_nTotalProtgress.ToString(),
                        strItemName
                    });


            float fProcess = 0f;
            // For rank conditions the bar is either full or empty: it is full when the current
            // rank is non-zero and no higher than the target. For example, rank 3 against target
            // 10 gives 1; rank 0 or rank 12 gives 0.
            if (conditionType == MedalConditionType.Rank)
            {
                if (m_nCurInfo.m_nCurProgress <= m_nCurInfo.m_nTotalProtgress
                    && m_nCurInfo.m_nCurProgress != 0)
                {
                    fProcess = 1f;
                }
                else
                {
                    fProcess = 0f;
                }
            }
            else if (m_nCurInfo.m_nTotalProtgress != 0)
            {
                // Other conditions use the current/target ratio, which can pass 1 (15 of 10 gives
                // 1.5). A target of 0 leaves the bar at 0 instead of dividing.
                fProcess = (float)m_nCurInfo.m_nCurProgress
                    / (float)m_nCurInfo.m_nTotalProtgress;
            }

            m_processCondition.sliderValue = fProcess;

            // Claimable only when progress has reached 1 and the medal has not yet been collected.
            if (fProcess >= 1f && !mci.m_isHaveGot)
			{
                m_btnGet.isEnabled = true;
			}
            else
			{
                m_btnGet.isEnabled = false;
			}

            string strKey = string.Empty;
            if (mci.m_isHaveGot)
            {
                strKey = "Recruit_Reward_Button_HaveReward";
            }
            else
            {
                strKey = "Recruit_Reward_Button_Reward";
            }

            m_txtGet.text = SystemTips.GetTipsContent(strKey);

            // icon
            m_medalIcon.InitIcon(m_curMedalInfo);

			// Runs only when the medal info was found, so the type label is left unchanged for an
			// unknown medal.
			HandleMedalTypeLabel(m_curMedalInfo.m_nType);
        }
        else
        {
            Debug.LogError("Medal_GettingItem InitGettingItem,MedalInfo can not be null, ID = " + m_nCurInfo.m_nRewardMedalID );
        }


    }

    #endregion

    #region button click event

    /// <summary>
    /// The claim is refused with an error log until InitGettingItem has set both records.
    /// </summary>
    public void OnClickEvent()
    {

        if (m_nCurInfo == null)
        {
            Debug.LogError(
                "Medal_GettingItem OnClickEvent,m_nCurInfo can not be null.");
            return;
        }
        if (m_curMedalInfo == null)
        {
            Debug.LogError(
                "Medal_GettingItem OnClickEvent,m_curMedalInfo can not be null.");
            return;
        }

        // The coroutine is stopped by name before starting, so repeated clicks leave only one
        // helper running. Unity can stop it by name only because it was started by name.
        StopCoroutine("GetMedalHelper");
        StartCoroutine("GetMedalHelper");
    }

    /// <summary>
    /// If a medal already occupies the slot for this medal type, the dialog names it as the one to
    /// be replaced. When its info still has to be requested, the helper waits 0.2 seconds before
    /// reading it. The name stays empty if the info is still missing. Both dialogs run DoGetMedal
    /// only on yes.
    /// </summary>
    IEnumerator GetMedalHelper()
    {
        if (MedalData.GetMedalIDOnUsingPos((byte)m_curMedalInfo.m_nType) != 0)
        {
            if (MedalData.IsNeedReqMedalInfo((byte)m_curMedalInfo.m_nType))
            {
                yield return new WaitForSeconds(0.2f);
            }

            string replaseMedalName = string.Empty;
            MedalInfo medalInfo =
                MedalData.GetMedalInfo(
                    MedalData.GetMedalIDOnUsingPos((byte)m_curMedalInfo.m_nType));
            if (medalInfo != null)
            {
                replaseMedalName = medalInfo.m_strName;
            }

            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Medal_ReplaceCheckEquipPos",
                                                                  new[]
                                                                      {
                                                                          string.Empty,
                                                                          replaseMedalName
                                                                      }),
                                        DoGetMedal, null);
        }
        else
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Medal_EquipCheck"), DoGetMedal, null);
        }
    }

    // 当前要获取的勋章信息
    public void DoGetMedal()
    {
        GameMsg_C2S_Medal_GetConditionReward getMsg = new GameMsg_C2S_Medal_GetConditionReward();

        getMsg.m_nConditionID = m_nCurInfo.m_nConditionID;

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            // The scene ID is the player's current style cast to a byte. If there is no main
            // player, the message is still sent with the field left at its default.
            getMsg.m_nSceneID = (byte)player.CurrentStyle;
        }
        else
        {
            Debug.LogError("MedalUI_GettingMedalItem DoGetMedal, NewPlayer can not be null.");
        }

        NetworkMgr.SendMsg(getMsg);
        // Blocks input until the reward reply arrives; MedalUI_GettingMedal.OnMsg_GetMedal handles
        // that reply.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_MEDAL_CONDITION_REWARD);        // 等待
    }

    #endregion

    #region Tools

    /// <summary>
    /// Clears only the condition record and icon resources. The medal info stays set.
    /// </summary>
    public void FreeResources()
    {
        m_nCurInfo = null;
        m_medalIcon.FreeResources();
    }

	private void HandleMedalTypeLabel(int type)
	{
		if (m_MediaTypeLabel != null) 
		{
			// Only the first two characters of the kind text are shown, and Substring throws if
			// that text is shorter than two characters.
			m_MediaTypeLabel.text = SystemTips.GetTipsContent("Medal_Kind" + type).Substring(0 , 2);
		}
	}

    #endregion

}
