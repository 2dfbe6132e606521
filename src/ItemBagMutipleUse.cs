/*
 * Runs a dialog for choosing how many of one stacked item to use and sending that request to the
 * server. InitData sets the title, the "/total" label and the count limits, and must run before
 * confirming, because confirming and sending read m_itemBase, m_totalCount and m_tips. The add
 * button adds one on a short tap, and Update repeats the add faster while it is held. Confirming
 * checks the typed count, asks a yes/no question and then sends the use message. The server's
 * success reply shows a result tip whose OK resets and hides the dialog through OnCancelClick.
 */
using UnityEngine;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Data;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;

public class ItemBagMutipleUse : NetMonoBehaviour
{

    [SerializeField]
    private UILabel m_Title = null;

    [SerializeField]
    private UIInput m_InputLabel = null;

    [SerializeField]
    private UILabel m_TotalLabel = null;

    [SerializeField]
    private UnityEngine.GameObject m_addBtn = null;

    /// <summary>
    /// Text colour given to the input label by OnSubmit when the typed count is above m_totalCount.
    /// </summary>
    [SerializeField]
    private Color m_colorRed = Color.white;
    

    private CItemBase m_itemBase = null;

    /// <summary>
    /// Upper bound for m_count, taken from InitData's itemCount.
    /// </summary>
    private int m_totalCount = 0;

    private int m_count = 0;

    private string m_tips = string.Empty;

    private bool m_isPress = false;

    private float m_PressTime = 0;

    /// <summary>
    /// Delay in seconds before the next held-button increment; it shrinks by 0.02 per increment
    /// down to 0.03 and is set back to 0.3 on release.
    /// </summary>
    private float m_intervalTime = 0.3f;

    /// <summary>
    /// Number of automatic increments in the current hold; OnPressAdd reads zero on release as a
    /// plain tap.
    /// </summary>
    private int m_addCount = 0;

    void Update()
    {
        if (m_isPress)
        {
            m_PressTime += UnityEngine.Time.deltaTime;
            if (m_PressTime > m_intervalTime)
            {
                // Subtracting the interval instead of zeroing keeps the leftover time, so the
                // repeat rate does not drift with frame length.
                m_PressTime -= m_intervalTime;
                // From 0.3 the delays run 0.28, 0.26 and so on; the 14th step would give 0.02, so
                // it is held at 0.03 from then on.
                m_intervalTime -= 0.02f;
                if (m_intervalTime < 0.03f)
                {
                    m_intervalTime = 0.03f;
                }

                m_addCount ++;
                m_count++;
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
        // The add button reports both press and release through OnPressAdd; Update does the
        // repeated adds between them.
        UIEventListener.Get(m_addBtn).onPress += OnPressAdd;
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UseMutipleItemSuc, OnUseSuc);
    }

    /// <summary>
    /// Resets the dialog to its empty state and hides it; used after a success tip and straight
    /// after sending for expandable items.
    /// </summary>
    private void OnCancelClick()
    {
        m_itemBase = null;
        m_totalCount = 0;
        m_count = 1;
        m_tips = string.Empty;
        m_isPress = false;
        this.gameObject.SetActive(false);
    }

    public void InitData(string tips, int itemCount, CItemBase itemBase)
    {
        // The tip template gets an empty first argument, then the count and the item name.
        string title = SystemTips.GetTipsContent("MutipleItemUse_UseTitle", new string[] { string.Empty, itemCount.ToString(), itemBase.ItemInfo.m_strName });
        InitData(tips, itemCount, itemBase, title);
    }

    public void InitData(string tips, int itemCount, CItemBase itemBase,string title)
    {
        m_tips = tips;
        m_TotalLabel.text = "/" + itemCount.ToString();
        m_InputLabel.text = "1";
        m_count = 1;
        m_totalCount = itemCount;
        m_Title.text = title;
        m_itemBase = itemBase;
    }

    private void OnConfirmClick()
    {
        // TryParse writes into m_count directly, so a failed parse also overwrites the stored
        // count.
        if (int.TryParse(m_InputLabel.text,out m_count))
        {
            if (m_count == 0)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MutipleItemUse_ItemNull"), null);
                return;
            }

            if (m_count > m_totalCount)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MutipleItemUse_ItemNotEnough"), null);
                return;
            }

            // The item is handed to the yes/no box as its parameter and comes back to
            // ConfirmUseItem only if the player agrees.
            TipsBoxMgr.ShowYesNoTipsBox(m_tips, ConfirmUseItem, m_itemBase);
        }
        else
        {
            m_InputLabel.text = "1";
        }

        
    }

    private void ConfirmUseItem(object param)
    {
        CItemBase itemBase = (CItemBase)param;
        Item_Column type = (Item_Column)itemBase.m_nColumn;
        ushort nIndex = itemBase.m_nIndex;
        // Only items in the bag-to-toolbar column range or the wedding ring column are sent; for
        // any other column nothing happens.
        if (type >= Item_Column.ItemColumn_Bag && type <= Item_Column.ItemColumn_KingGameToolBarProp
            || type == Item_Column.ItemPlayerColumn_WeddingRing)
        {
            GameMsg_C2S_UseMutipleItem msg = new GameMsg_C2S_UseMutipleItem();
            msg.nColumn = itemBase.m_nColumn;
            msg.nIndex = nIndex;
            msg.nItemId = itemBase.m_ItemInfo.m_nType;
            msg.nCount = m_count;
            NetworkMgr.SendMsg(msg);
            // For these expandable kinds the dialog is reset and hidden right after sending rather
            // than waiting for OnUseSuc.
            if (itemBase.ItemInfo.IsPacketExpandable() || itemBase.ItemInfo.IsBoxExpandable()
                || itemBase.ItemInfo.IsDynamicBoxExpandable()||itemBase.ItemInfo.IsJackpotBoxExpandable())
            {
                OnCancelClick();
            }
            // Blocks on whichever of these four replies arrives first: failure, multiple-use
            // success, box result or package result.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_UseItemFailed, 
                                    GameMsgType.MSG_S2C_UseMutipleItemSuc,
                                    GameMsgType.MSG_S2C_OpenBoxResult,
                                    GameMsgType.MSG_S2C_OpenPackageResult);
        }
    }

    private void OnUseSuc(GameMsgBase msg)
    {
        // Replies of another message type are ignored.
        GameMsg_S2C_UseMutipleItemSuc cmdBack = msg as GameMsg_S2C_UseMutipleItemSuc;
        if (cmdBack != null)
        {
            CItemInfo info = ItemDataMgr.GetByID(cmdBack.nTypeId);
            if (info != null)
            {
                string useSucTips = SystemTips.GetTipsContent("MutipleItemUse_UseSuc", new string[] { string.Empty, cmdBack.nCount.ToString(), info.m_strName });
                // The server's extra text follows the templated tip on its own line.
                useSucTips = useSucTips + "\n" + cmdBack.nStr;
                TipsBoxMgr.ShowOKTipsBox(useSucTips, OnCancelClick);
            }
            else
            {
                // If the item type is unknown locally, the dialog closes without a result tip.
                OnCancelClick();
            }
        }
    }
    private void OnSubmit(string text)
    {
        if (int.TryParse(text, out m_count))
        {
            if (m_count > m_totalCount)
            {
                // An over-limit count is only shown in red, not clamped; OnConfirmClick rejects it
                // later.
                m_InputLabel.label.color = m_colorRed;
            }
        }
        else
        {
            m_InputLabel.text = "1";
        }
    }

    private void OnPressAdd(UnityEngine.GameObject go ,bool isPress)
    {
        // A press only starts the hold; Update does the timed adds while m_isPress stays true.
        m_isPress = isPress;

        if (!isPress)
        {
            // No automatic add happened during the hold, so the release counts as one tap: with a
            // total of 5 and a count of 5 it stays 5.
            if (m_addCount == 0)
            {
                m_count++;
                if (m_count > m_totalCount)
                {
                    m_count = m_totalCount;
                }

                m_InputLabel.text = m_count.ToString();
            }

            m_PressTime = 0;
            m_addCount = 0;
            m_intervalTime = 0.3f;
        }
    }
}
