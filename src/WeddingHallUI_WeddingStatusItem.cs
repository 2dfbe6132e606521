/*
 * One row of the wedding status list. It shows the groom and bride names, tints all labels by
 * whether the wedding is running or finished, and opens the option list for its record when
 * clicked.
 */
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;

using UnityEngine;

public class WeddingHallUI_WeddingStatusItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabGroom;
    [SerializeField]
    private UILabel m_LabBride;
    [SerializeField]
    private UILabel m_LabEnd;
    [SerializeField]
    private UILabel m_LabAnd;

    [SerializeField]
    private Color m_StartWeddingColor = Color.white;
    [SerializeField]
    private Color m_FinishWeddingColor = Color.white;

    //结束或者开始的婚礼信息
    private WeddingStatusItemInfo m_reocrdItem;
    private WeddingHallUI_WeddingOptionList m_optionList;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// Stores the record and the option list for the click handler. All four labels must be
    /// assigned on the prefab.
    /// </summary>
    public void SetRankInfo(WeddingStatusItemInfo itemInfo, WeddingHallUI_WeddingOptionList m_optionList)
    {
        this.m_reocrdItem = itemInfo;
        this.m_optionList = m_optionList;
        m_LabGroom.text = itemInfo.m_strGroomName;
        m_LabBride.text = itemInfo.m_strBrideName;

        //开始
        if (itemInfo.m_bIsRunning)
        {
            m_LabEnd.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StartWedding");
            SetLabelColor(m_StartWeddingColor);
        }
        else
        {
            m_LabEnd.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("FinishWedding");
            SetLabelColor(m_FinishWeddingColor);
        }
    }

    void SetLabelColor(Color color)
    {
        m_LabGroom.color = color;
        m_LabBride.color = color; 
        m_LabEnd.color = color;
        m_LabAnd.color = color;
    }

    //婚礼操作表
    void OnClickShowOption()
    {
        if (m_optionList != null)
        {
            // Anchors the option list at this row and passes the stored record. Nothing happens
            // until SetRankInfo has supplied a list.
            m_optionList.ShowOption(transform, m_reocrdItem);
        }
    }
}
