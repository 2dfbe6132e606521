/*
 * Prepares the user agreement dialog. InitAgreementContent splits the agreement text into
 * page-sized chunks that fit the label and exposes them through ContentStr. InitAgreementUI
 * arranges the buttons according to whether the agreement was already accepted, then asks the list
 * either to add items or to initialise itself. Pages are measured character by character using the
 * label's font and scale, and colour tags are copied whole without counting toward the width.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;

public class UserAgreementControl : MonoBehaviour {

    [SerializeField]
    private GameObject m_RefuseBtn;
    [SerializeField]
    private GameObject m_ConfirmBtn;
    [SerializeField]
    private UserAgreementList m_AgreementList;

    [SerializeField]
    private UILabel m_UILabel;

    /// <summary>
    /// The confirm button sits right of centre when the refuse button is also shown, and centred
    /// when it is alone.
    /// </summary>
    private Vector3 m_BtnRightPos = new Vector3(120, -170, -10);
    private Vector3 m_BtnCenterPos = new Vector3(0, -170, -10);

    private List<string> m_ContentArray = new List<string>();
    public List<string> ContentStr
    {
        get { return m_ContentArray; }
    }

    public void InitAgreementContent()
    {
        string str = AgreementMgr.AgreementContent;
        GetSgreementContent(str);
    }

    public void InitAgreementUI()
    {
        if (m_RefuseBtn != null)
        {
            m_RefuseBtn.SetActive(false);
        }
        if (m_ConfirmBtn != null)
        {
            m_ConfirmBtn.SetActive(true);
        }
        // If the agreement was already accepted, only confirm is shown, centred. Otherwise refuse
        // appears and confirm moves to the right.
        if (PValueLogic.AcceptArgeement)
        {
            m_ConfirmBtn.transform.localPosition = m_BtnCenterPos;
        }
        else
        {
            m_RefuseBtn.SetActive(true);
            m_ConfirmBtn.transform.localPosition = m_BtnRightPos;
        }

        RefreshGroupInfoList();
    }

    /// <summary>
    /// 把描述内容按行拆分成集合
    /// </summary>
    /// <param name="str"></param>
    void GetSgreementContent(string str)
    {
        m_UILabel.font = GlobalValue.s_UIFont;
        // The page budget is every line laid end to end. For example, lineWidth 400 with
        // maxLineCount 10 gives 4000.
        float totalWidth = m_UILabel.lineWidth * m_UILabel.maxLineCount;
        string pageText = null;
        string tagTemp = null;
        bool isTagEnd = false;
        List<string> pages = new List<string>();
        float tempWidth = 0;
        float left = totalWidth;

        for (int i = 0; i < str.Length; i++)
        {
            char ch = str[i];
            // Width of this character in the label's font, multiplied by the label's local x
            // scale.
            float letterWidth = m_UILabel.font.CalculatePrintedSize(ch.ToString(), m_UILabel.supportEncoding, m_UILabel.symbolStyle).x * m_UILabel.cachedTransform.localScale.x;
            
            #region 按要求字数分段
            // The page is full, so it is closed before this character is added. If the previous
            // page left a colour tag open, that saved tag is put at the start of this page so the
            // colour carries over.
            if (left <= letterWidth)
            {
                if (isTagEnd && tagTemp != null)
                {
                    pageText = pageText.Insert(0, tagTemp);
                }
                pages.Add(pageText);
                // The tag is closed when the last '[' starts "[-]". Otherwise the last tag is kept
                // as up to 8 characters, the length of a tag like "[ff0000]".
                if (pageText.LastIndexOf("[-]") == pageText.LastIndexOf('['))
                {
                    isTagEnd = false;
                }
                else
                {
                    isTagEnd = true;
                    int tagStart = pageText.LastIndexOf('[');
                    tagTemp = pageText.Substring(tagStart, Mathf.Min(8, pageText.Length - tagStart));
                }
                pageText = null;
                tempWidth = 0;
                left = totalWidth;
            }
            #endregion

            #region 分段符号
            // A newline charges the unused rest of the current line to the budget. For example,
            // lineWidth 400 with 150 used subtracts 250. The newline itself is then also added
            // below as an ordinary character.
            if (ch == '\n')
            {
                left -= (m_UILabel.lineWidth - tempWidth);
                tempWidth = 0;
            }

            #endregion

            #region 颜色标签
            if (ch == '[')
            {
                // A positive result is taken as the symbol's length. Those characters are copied
                // into the page without adding width, and i is moved so the loop resumes right
                // after the symbol.
                int sym = NGUITools.ParseSymbol(str, i, null, false);
                if (sym > 0)
                {
                    for (int j = i; j < i + sym; j++)
                    {
                        ch = str[j];
                        pageText += ch;
                    }
                    i = i + sym - 1;
                    continue;
                }
            }
            #endregion

            tempWidth += letterWidth;
            // The character overflows the line and wraps, so the old line's unused tail is charged
            // to the budget and the new line starts with this character's width. For example,
            // lineWidth 400 with 390 used and a 20-wide character charges 10.
            if (tempWidth > m_UILabel.lineWidth)
            {
                left -= (m_UILabel.lineWidth + letterWidth - tempWidth);
                tempWidth = letterWidth;
            }

            left -= letterWidth;
            pageText += ch;
        }
        // Keeps the final partial page.
        if (pageText != null)
        {
            pages.Add(pageText);
        }
        // This replaces the list reference, so a list read earlier through ContentStr still holds
        // the old pages.
        m_ContentArray = pages;
    }

    void RefreshGroupInfoList()
    {
        // mHasInit decides whether items are added to the existing list or the list is initialised
        // first.
        if (m_AgreementList.mHasInit)
        {
            m_AgreementList.AddAgreementItem();
        }
        else
        {
            m_AgreementList.InitAgreementItem();
        }
    }
}
