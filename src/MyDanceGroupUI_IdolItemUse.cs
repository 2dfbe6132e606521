/*
 * Count picker panel for choosing how many of an item or currency to give. OnShowUI opens it with
 * the owned total, the earlier choice and a callback. Holding the add button counts up on its own,
 * faster the longer it is held, and stops at the total. Confirm parses the input, passes the count
 * to the callback and hides the panel, while cancel only hides it.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

public class MyDanceGroupUI_IdolItemUse : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UIInput m_InputLabel;
    [SerializeField]
    private UILabel m_TotalLabel;
    [SerializeField]
    private GameObject m_addBtn;
    [SerializeField]
    private Color m_colorRed = Color.white;

    private int m_totalCount;
    private int m_count;
    private bool m_isPress;
    private float m_PressTime;
    private int m_addCount;
    /// <summary>
    /// Seconds between auto-repeat steps while the add button is held; it shrinks as the hold
    /// lasts.
    /// </summary>
    private float m_intervalTime = 0.3f;
    private Callback<int> m_SelectFinished;

    void Update()
    {
        if (m_isPress)
        {
            m_PressTime += Time.deltaTime;
            if (m_PressTime > m_intervalTime)
            {
                // Subtracting rather than zeroing carries the leftover time into the next step.
                m_PressTime -= m_intervalTime;
                // The interval drops by 0.02 s per step, going 0.3, 0.28, 0.26 and so on, until it
                // is floored at 0.03 s.
                m_intervalTime -= 0.02f;
                if (m_intervalTime < 0.03f)
                {
                    m_intervalTime = 0.03f;
                }
                m_addCount++;
                m_count += 1;
                if (m_count > m_totalCount)
                {
                    m_count = m_totalCount;
                }
                m_InputLabel.text = m_count.ToString();
            }
        }

    }

    void Start()
    {
        UIEventListener.Get(m_addBtn).onPress += OnPressAdd;
    }

    void OnCancelClick()
    {
        m_isPress = false;
        OnHideUI();
    }

    public void OnShowUI(int itemId, int totalCount, int oldCount, Callback<int> callback)
    {
        gameObject.SetActive(true);

        m_totalCount = totalCount;
        m_count = oldCount;
        m_InputLabel.text = oldCount.ToString();
        m_SelectFinished = callback;
        // Zero or negative IDs name a currency through the Money_Type of the absolute value.
        if (itemId > 0)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID((UInt32)itemId);
            if (itemInfo != null)
            {
                UIUtils.LabelShow(m_Title, "DanceGroup_ItemUse_UseTitle", m_totalCount, itemInfo.m_strName);
            }
        }
        else
        {
            UIUtils.LabelShow(m_Title, "DanceGroup_ItemUse_UseTitle", m_totalCount, SystemTips.GetTipsContent(
                CommonFunc.GetMoneyName((Money_Type)(byte)Mathf.Abs(itemId))));
        }

        UIUtils.LabelShow(m_TotalLabel, "/" + m_totalCount);
    }

    public void OnHideUI() 
    {
        if (!isActiveAndEnabled)
            return;
        gameObject.SetActive(false);
    }

    void OnConfirmClick()
    {
        if(m_SelectFinished != null)
        {
            int currentCount = 0;
            if (!Int32.TryParse(m_InputLabel.text, out currentCount))
            {
                currentCount = 0;
            }
            m_SelectFinished(currentCount);
        }

        OnHideUI();
    }

    void OnSubmit(string text)
    {
        // The typed value goes straight into m_count, so a later hold of the add button counts on
        // from it.
        if (Int32.TryParse(text, out m_count))
        {
            if (m_count > m_totalCount)
            {
                m_InputLabel.label.color = m_colorRed;
            }
        }
        else
        {
            m_InputLabel.text = "0";
        }
    }

    void OnPressAdd(GameObject go, bool isPress)
    {
        m_isPress = isPress;
        // Releasing resets the timer and the interval so the next hold starts slow again.
        if (!isPress)
        {
            m_PressTime = 0;
            m_addCount = 0;
            m_intervalTime = 0.3f;
        }
    }


}
