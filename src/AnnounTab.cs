/*
 * Shows a selected announcement in full: title, content, a grid of item pictures and an optional
 * mall or recharge link button. ShowAnnounce first measures the content's height with
 * SetOrgPosition, which sets where the pictures start and where the link button goes. It then
 * restarts the picture coroutine, which lays pictures three to a row below the text and lowers the
 * button position as rows are added. The list is built by AnnounItemListInit; the return button
 * hands control back to the brief list and hides the tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.SystemSetting;

public class AnnounTab : MonoBehaviour
{
    [SerializeField]
    private AnnounItemListInit m_AnnounceItemList;

    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private UILabel m_Title;

    [SerializeField]
    private UILabel m_Content;

    [SerializeField]
    private Transform m_Parent;

    [SerializeField]
    private GameObject m_PicPerfab;

    // 超链
    [SerializeField]
    private UIImageButton m_HyperMallBtn;
    [SerializeField]
    private UIImageButton m_HyperRechargeBtn;

    [SerializeField]
    private UILabel m_RechargeBtnLabel;

    [SerializeField]
    private ActivityUI_BriefList m_BriefList;

    /// <summary>
    /// Picture pool, created on the first picture load and reused for later announcements.
    /// </summary>
    private ItemCache<AnnounPicture> m_ItemCache;
    /// <summary>
    /// Start point of the picture grid, set from the content height by SetOrgPosition.
    /// </summary>
    private Vector3 orgPosition = Vector3.zero;
    /// <summary>
    /// Link button position; SetAnnouncePic lowers it as it places rows of pictures.
    /// </summary>
    private Vector3 hyperlinkPos = Vector3.zero;

    /// <summary>
    /// 初始化公告列表页签
    /// </summary>
    public void InitAnnounceList(byte index)
    {
        // Passes the stored announcement list and the index to select on to the list builder.
        m_AnnounceItemList.InitAnnounceItemList(AnnouncementData.ListAnnounce, index);
    }

    /// <summary>
    /// 完成首充
    /// </summary>
    public void FinishFirstRecharge()
    {
        // Called after the first recharge, so the button shows the normal recharge text.
        m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_Recharge");
    }

    /// <summary>
    /// Being private, it is reached by name through SendMessage, as AnnounItem sends
    /// "ShowAnnounce".
    /// </summary>
    private void ShowAnnounce(CAnnounceInfo pInfo)
    {
        if (pInfo != null)
        {
            m_Title.text = pInfo.m_strAnnounceTitle;
            m_Content.text = pInfo.m_strAnnounceContent;
            
            // Must run before the picture coroutine starts, because both picture and button
            // positions depend on it.
            SetOrgPosition(pInfo.m_strAnnounceContent);

            // Stops a picture load still running from the last announcement, so two loads never
            // fill the shared pool at once.
            StopAllCoroutines();
            StartCoroutine(SetAnnouncePic(pInfo.m_listIcon));

            // The mall link needs no condition; the recharge link also needs charging to be open.
            // Any other case hides both buttons.
            if (pInfo.m_nHyperlinkType == (byte)HyperlinkType.Mall)
            {
                m_HyperMallBtn.gameObject.SetActive(true);
                m_HyperMallBtn.transform.localPosition = hyperlinkPos;
                m_HyperRechargeBtn.gameObject.SetActive(false);
            }
            else if (pInfo.m_nHyperlinkType == (byte)HyperlinkType.Recharge && SystemSetting.IsOpenCharge())
            {
                m_HyperRechargeBtn.gameObject.SetActive(true);
                m_HyperRechargeBtn.transform.localPosition = hyperlinkPos;
                m_HyperMallBtn.gameObject.SetActive(false);
                
                //是否为首充
                PlayerBase pPlayer = CommonLogicData.MainPlayer;
                // The first-recharge text is shown only when that feature is on and the player
                // exists and has not yet recharged.
                if (SystemManager.SysMgr.m_FirstRechargeOpen && pPlayer != null && !pPlayer.RoleAttr.HasFirstReCharge)
                {
                    m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_FirstRecharge");
                }
                else
                {
                    m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_Recharge");
                }
            }
            else
            {
                m_HyperMallBtn.gameObject.SetActive(false);
                m_HyperRechargeBtn.gameObject.SetActive(false);
            }
        }

        // Scrolls the panel back to the top for every announcement shown.
        m_ParentPanel.ResetPosition();
    }

    /// <summary>
    /// Counts the content's lines by splitting on newlines and measuring each paragraph's printed
    /// width. The y for pictures and button is then the content's top less the line count times the
    /// line height in localScale.y; pictures start 110 below that, the button 50 below.
    /// </summary>
    private void SetOrgPosition(string str)
    {
        //求内容的占行
        int txtLines = 0;

        string[] temp = str.Split('\n');
        int tempNum = temp.Length;
        for (int i = 0; i < tempNum; ++i)
        {
            string s = temp[i];

            Vector2 size = Vector2.zero;
            if (!string.IsNullOrEmpty(s))
            {
                size = m_Content.font.CalculatePrintedSize(s, m_Content.supportEncoding, m_Content.symbolStyle);
            }
            else
            {
                size = Vector2.one;
            }
            // Lines per paragraph: the scaled width divided by lineWidth, truncated, plus one. A
            // 300-wide paragraph with a 200 lineWidth at scale 1 gives 1 + 1 = 2 lines. An empty
            // paragraph is measured as 1 wide, so it still counts as one line.
            int line = (int)((size.x * m_Content.cachedTransform.localScale.x) / m_Content.lineWidth) + 1; //判断整数
            txtLines += line;
        }

        float verticalVlaue = (m_Content.transform.localPosition.y - txtLines*m_Content.cachedTransform.localScale.y);
        orgPosition = new Vector3(-100f, verticalVlaue - 110, -2);
        hyperlinkPos = new Vector3(210f, verticalVlaue - 50, -5);
    }

    private IEnumerator SetAnnouncePic(List<string> pList)
    {
        if (null != pList)
        {
            // The pool is only touched when the announcement has a picture list; with none,
            // pictures from the last one stay in place.
            if (m_ItemCache == null)
            {
                m_ItemCache = new ItemCache<AnnounPicture>(m_PicPerfab, m_Parent);
            }

            m_ItemCache.ResetCache();

            int index = 0;
            int line = 0;
            for (int i = 0; i < pList.Count; i++)
            {
                AnnounPicture pItem = m_ItemCache.OccupyItem();
                if (pItem != null)
                {
                    // index is the column and line the row, each cell 110 apart. The fifth picture
                    // (i = 4) sits in column 1 of row 1, at (110, -110) from the start.
                    Vector3 position = new Vector3(110 * index, -110 * line, 0);
                    pItem.transform.localPosition = orgPosition + position;
                    pItem.transform.localScale = new Vector3(1, 1, 1);

                    //按钮跟随下移
                    Vector3 pos = hyperlinkPos;
                    // The button is pushed down by 110 times the current row for each picture
                    // placed, so it stays below the pictures.
                    pos.y -= line * 110;
                    hyperlinkPos = pos;

                    // Pictures load one after another; each waits until the previous one's atlas
                    // has loaded.
                    IEnumerator itor = pItem.SetIcon(pList[i]);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }

                index++;
                // Three pictures per row: after column 2 the next one starts a new row.
                if (index > 2)
                {
                    index = 0;
                    line++;
                }
            }
        }
    }

    /// <summary>
    /// Deactivating the object also stops its running picture coroutine.
    /// </summary>
    private void OnClickReturn()
    {
        // call ActivityUI_BriefList start move coroutine
        m_BriefList.StartMoveBrief();

        this.gameObject.SetActive(false);
    }
}
