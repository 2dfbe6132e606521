/*
 * Keeps the pooled rows of the mail list. Awake builds a DragpanelItemCache from m_Preb under
 * m_MailGrid, InitMailItemList takes one row per mail, and HideAllMailItem returns them all. A
 * dictionary from mail ID to row lets MailUI_Ctrl hide one row's attachment icon after a claim,
 * and TickAllMail sets the multi-select tick on every active row.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Mail;

public class MailUI_ItemList : MonoBehaviour
{

    #region Class Function
    /// <summary>
    /// 返回已占用列表（注意判空）
    /// </summary>
    public List<MailUI_Item> MailList
    {
        get { return m_ItemCache.ItemList; }
    }
    /// <summary>
    /// Clears the previous rows first, then wires each row to m_Control and gives every selection
    /// checkbox this transform as radio root, so only one row can be selected. The first row is
    /// selected to open its mail. If its box is already checked, setting it would change nothing,
    /// so OnClickMailItem(true) is called directly.
    /// </summary>
    public void InitMailItemList(List<MailBaseInfo> mailList)
    {
        HideAllMailItem();
        for (int i = 0, count = mailList.Count; i < count; i++)
        {
            MailUI_Item item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.m_EventReciv = m_Control;
                item.MailCheckbox.radioButtonRoot = transform;
                item.SetMailItemInfo(mailList[i]);

                if (i == 0)
                {
                    if (item.MailCheckbox.isChecked)
                    {
                        item.OnClickMailItem(true);
                    }
                    else
                    {
                        item.MailCheckbox.CheckedInstantly = true;
                    }
                }

                if (m_MailItemDict != null)
                {
                    // If a mail ID repeats, the last row wins.
                    m_MailItemDict[item.MailID] = item;
                }
            }
        }

        // The scroll position is reset after refilling.
        m_ParentPanel.ResetPosition();
    }
    public void TickAllMail(bool isTick)
    {
        // Inactive rows are left as they are, and null entries are logged.
        for (int i = 0, count = m_ItemCache.ItemList.Count; i < count; i++)
        {
            MailUI_Item item = m_ItemCache.ItemList[i];
            if (item != null)
            {
                if (item.gameObject.activeSelf)
                {
                    item.IsTickMail = isTick;
                }
            }
            else
            {
                Debug.LogError("MailUI_ItemList TickAllMail failed.MailUI_Item can not be null.");
            }
        }
    }

    public void HideAllMailItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }

        if (m_MailItemDict != null)
        {
            m_MailItemDict.Clear();
        }
    }

    /// <summary>
    /// An unknown ID does nothing.
    /// </summary>
    public void HideAttachment(long mailID)
    {
        MailUI_Item item = null;

        if (m_MailItemDict != null)
        {
            m_MailItemDict.TryGetValue(mailID, out item);
        }

        if (item != null)
        {
            item.HideAttachment();
        }
    }

    #endregion

    #region Monobehaviour Function

    /// <summary>
    /// The cache is built once here; MailList and the fill methods rely on it existing.
    /// </summary>
    void Awake()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MailUI_Item>(m_Preb, m_MailGrid);
        }
    }

    #endregion

    #region Member Variable
    private DragpanelItemCache<MailUI_Item> m_ItemCache = null;

	private Dictionary<long, MailUI_Item> m_MailItemDict = new Dictionary<long, MailUI_Item>();
	#endregion
   
 	#region Inspector Property
	
    [SerializeField]
    private MailUI_Ctrl m_Control = null;

    [SerializeField]
    private UIDraggablePanel m_ParentPanel = null;

    [SerializeField]
    private UISimpleGrid m_MailGrid = null;

    [SerializeField]
    private GameObject m_Preb = null;
    #endregion
}
