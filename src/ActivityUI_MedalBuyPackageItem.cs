/*
 * Shows one purchase-reward entry: how many of the item have been bought, a claim button, and
 * medal icons for the reward IDs. The claim button is enabled once the bought count reaches the
 * required count and the reward has not yet been received. Icon widgets are pooled in m_ListItem.
 * InitMedalBuyPackageItem resets m_nUsePos, GetEmptyItemNode hands out or creates the next icon,
 * and FreeEmptyItemNode hides every icon past the used ones. Claiming first warns if any reward
 * medal's slot is already occupied, then asks the ActivityCenterUI_Control found in Start to
 * request the reward by level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Activity; 
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;
public class ActivityUI_MedalBuyPackageItem : MonoBehaviour
{
    #region UI Component
    /// <summary>
    /// 描述
    /// </summary>
    [SerializeField]
    UILabel m_txtDescription;

    /// <summary>
    /// 领取条件
    /// </summary>
    [SerializeField]
    UILabel m_txtCondition;

    /// <summary>
    /// 领取按钮
    /// </summary>
    [SerializeField]
    UIImageButton m_btnReward;

    /// <summary>
    /// 领取文字
    /// </summary>
    [SerializeField]
    UILabel m_txtBtn;

    [SerializeField]
    UISimpleGrid m_Grid;

    /// <summary>
    /// 勋章预制
    /// </summary>
    [SerializeField]
    MedalUI_MedalEquipItem m_preMedalIconItem;

    #endregion

    /// <summary>
    /// InitMedalBuyPackageItem sets this, and the claim handlers read it.
    /// </summary>
    private BuyItemGotMedalRewardData m_curRewardData = null;
    /// <summary>
    /// This is the index of the next pooled icon to hand out, which equals the number of icons in
    /// use.
    /// </summary>
    private int m_nUsePos = 0;
    private ActivityCenterUI_Control m_Control;
    List<MedalUI_MedalEquipItem> m_ListItem = new List<MedalUI_MedalEquipItem>();

    void Start()
    {
        // The ancestor lookup runs once; if there is no such ancestor, the reference stays null.
        m_Control = NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject);
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// 获取可用节点
    /// </summary>
    /// <returns></returns>
    MedalUI_MedalEquipItem GetEmptyItemNode()
    {
        MedalUI_MedalEquipItem returnObj = null;
        // A new icon is created only when the pool is used up. For example, with 2 pooled icons
        // and m_nUsePos at 2, a third one is instantiated and added to the grid.
        if(m_ListItem.Count <= m_nUsePos)
        {
            GameObject go = (GameObject)Instantiate(m_preMedalIconItem.gameObject);
            if (go!=null)
            {
                go.transform.localScale = Vector3.one;
                returnObj = go.GetComponent<MedalUI_MedalEquipItem>();

                m_ListItem.Add(returnObj);
                m_Grid.AddItemToGrid(go);
            }
            else
            {
                Debug.LogError("ActivityUI_MedalBuyPackageItem GetEmptyItemNode, Instantiate return null object.");
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }
        if (returnObj!=null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("ActivityUI_MedalBuyPackageItem GetEmptyItemNode, returnObj can not be null.");
        }
        // The counter advances even when no icon was returned, so pool positions stay aligned with
        // reward indices.
        m_nUsePos++;
        return returnObj;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        // Every call resets the counter to 0. Icons from nPos onward are freed and hidden; for
        // example, with 5 pooled icons and nPos 3, icons 3 and 4 are hidden.
        m_nUsePos = 0;
        if (nPos >= m_ListItem.Count)
        {
            return;
        }
        for (int i = nPos; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void FreeResources()
    {
        // Frees and hides every pooled icon.
        FreeEmptyItemNode(0);
    }

    #region UI Logic
    public void InitMedalBuyPackageItem(BuyItemGotMedalRewardData mrd, int nIndex)
    {
        if (mrd == null)
        {
            Debug.Log("Init Medal Buy Package Item Error: data is null");
            return;
        }

        m_curRewardData = mrd;
        //描述
        m_txtCondition.text = SystemTips.GetTipsContent("Medal_ActivityHasBuyItem", string.Empty, m_curRewardData.m_nCurrentCount.ToString());

        //按钮效果
        if (m_curRewardData.m_nCurrentCount >= m_curRewardData.m_nItemCount && !mrd.m_bHasReceived)
        {
            m_btnReward.isEnabled = true;
            m_txtBtn.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            m_btnReward.isEnabled = false;
            m_txtBtn.effectStyle = UILabel.Effect.None;
        }

        // The button text depends only on whether the reward has been received.
        if (mrd.m_bHasReceived)
        {
            m_txtBtn.text = SystemTips.GetTipsContent("Activity_MedalHasGet");
        }
        else
        {
            m_txtBtn.text = SystemTips.GetTipsContent("Activity_MedalNotGet");
        }

        //属性类型
        m_nUsePos = 0;
        string strNames = string.Empty;
        for (int i = 0; i < mrd.m_listReward.Count; i++)
        {
            var newItem = GetEmptyItemNode();

            if (newItem != null)
            {
                MedalInfo medalInfo = MedalData.GetMedalInfo(mrd.m_listReward[i]);
                // An unknown medal ID still uses up an icon slot, keeping positions aligned, but
                // its name is not added to the list.
                if (medalInfo != null)
                {
                    strNames += medalInfo.m_strName + ",";
                    newItem.InitEquipItem(medalInfo);
                    newItem.SetEquipTitle((byte)medalInfo.m_nType);
                }
            }
        }

        if (!string.IsNullOrEmpty(strNames))
        {
            // Drops the trailing comma, so "A,B," becomes "A,B".
            strNames = strNames.Substring(0, strNames.Length - 1);
        }

        //描述
        CItemInfo itemInfo = ItemDataMgr.GetByID(m_curRewardData.m_nItemType);
        string strItemName = string.Empty;
        if (itemInfo != null)
        {
            strItemName = itemInfo.m_strName;
        }

        // The medal names are appended after the formatted purchase text.
        m_txtDescription.text = SystemTips.GetTipsContent("Medal_ActivityBuyPackage", string.Empty, m_curRewardData.m_nItemCount.ToString(), strItemName) + strNames;

        // Hides the pooled icons left over from an entry that had more rewards.
        FreeEmptyItemNode(mrd.m_listReward.Count);
    }

    public void OnClick_GetReward()
    {
        if (m_Control == null)
        {
            Debug.LogError("ActivityUI_MedalBuyPackageItem OnClick_GetReward,m_Control can not be null.");
        }
        if (m_curRewardData == null)
        {
            Debug.LogError("ActivityUI_MedalBuyPackageItem OnClick_GetReward,m_curRewardData can not be null.");
        }

        // A medal counts as already owned when its type's equip slot holds a non-zero medal ID.
        // The loop stops at the first such medal.
        bool isAlreadyHave = false;
        for (int i = 0; i < m_curRewardData.m_listReward.Count; i++)
        {
            MedalInfo medalInfo = MedalData.GetMedalInfo(m_curRewardData.m_listReward[i]);
            if (medalInfo != null && MedalData.GetMedalIDOnUsingPos((byte)medalInfo.m_nType) != 0)
            {
                isAlreadyHave = true;
                break;
            }
        }

        if (isAlreadyHave)
        {
            // DoGetReward runs only on Yes; No leaves everything unchanged.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Medal_ReplaceCheckEquipPos"),
                DoGetReward);
        }
        else
        {
            DoGetReward();
        }
    }

    private void DoGetReward()
    {
        // The request carries the entry's level, not the page index.
        m_Control.RequestBuyItemGotMedalReward(m_curRewardData.m_nLevel);
    }
    #endregion
}
