/*
 * Shows the player's buffs grouped under tab titles in a scrolling list, and sends get-all and
 * un-apply requests to the server. Opening the window requests all buffs. The get-all reply and a
 * successful un-apply reply both rebuild the list through Init, while a failed un-apply shows the
 * error tip. Init hides everything, then walks the buff tabs, placing a title row and then one
 * pooled item per buff downward from m_InitPos. Title rows are reused from a cache keyed by tab
 * index. Items look up icon atlases by name through GetAtlasByName, using the map filled in Awake.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.PlayerBuff;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBuffUI_Ctrl : UIWnd
{
    [SerializeField]
    private GameObject m_TitlePrefab;
    [SerializeField]
    private Transform m_InitPos;
    [SerializeField]
    private int m_ItemHeight = 0;
    [SerializeField]
    private int m_TitleHeight = 0;
    [SerializeField]
    private GameObject m_ItemPreb;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private Transform m_ItemParent;
    [SerializeField]
    private UILabel m_LabelTips;
    [SerializeField]
    private UIAtlas[] m_AtlasArr;
    private ItemCache<PlayerBuffUI_Item> m_ItemCache;

    private float m_ShowPos = 0f;
    private float m_PreItemHeight = 0f;
    private Dictionary<string, UIAtlas> m_DicAtlas;
    private Dictionary<int, CustomObject> m_DicCachedTitle;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_playerbuff; }
    }
    protected override void Awake()
    {
        base.Awake();
        UIUtils.SetActive(m_TitlePrefab, false);
        m_DicAtlas = new Dictionary<string, UIAtlas>();
        if (m_AtlasArr != null)
        {
            for (int i = 0; i < m_AtlasArr.Length; i++)
            {
                if (null == m_AtlasArr[i])
                {
                    continue;
                }

                // Atlases are keyed by object name. When two share a name, the first is kept and a
                // warning is logged.
                if (m_DicAtlas.ContainsKey(m_AtlasArr[i].name))
                {
                    Debug.LogWarning("PlayerBuffUI_Ctrl.Awake.m_DicAtlas has exit key = " + m_AtlasArr[i].name);
                }
                else
                {
                    m_DicAtlas.Add(m_AtlasArr[i].name, m_AtlasArr[i]);
                }
            }
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
		RequestAllBuff();
		// The no-buff text is set here, but it is shown only if Init places no items.
		m_LabelTips.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Buff_NoBuff");
        base.OnShowWnd(wndData);
    }

    public UIAtlas GetAtlasByName(string atlasName)
    {
        if (null == m_DicAtlas || false == m_DicAtlas.ContainsKey(atlasName))
        {
            return null;
        }

        return m_DicAtlas[atlasName];
    }

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllBuff,new NetMsgProcessor(OnGetAllBuff));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnApplyBuff, new NetMsgProcessor(OnApplyTransform));
    }

    private void Init()
    {
        if (m_ItemCache == null)
        {
            // Items are pooled: ResetCache in HideAllUI frees them all and OccupyItem hands them
            // out again, so a rebuild reuses the same objects.
            m_ItemCache = new ItemCache<PlayerBuffUI_Item>(m_ItemPreb,m_ItemParent);
        }
        if (null == m_DicCachedTitle)
        {
            m_DicCachedTitle = new Dictionary<int, CustomObject>();
        }
        HideAllUI();

        int showItemNum = 0;

        // Titles need m_TitlePrefab to clone. Without it no tabs are read, the list stays empty,
        // and the no-buff tip is shown.
        List<PrideLor.Client.Data.Buff.CBuffTab> tabInfoList = null;
        if (m_TitlePrefab != null)
        {
            tabInfoList = PrideLor.Client.Data.StaticData.BuffDataMgr.GetBuffTabList();
        }

        if (null != tabInfoList && tabInfoList.Count > 0)
        {
            GameObject goTitle = null;
            UILabel[] arrLbl = null;
            CustomObject cacheObj = null;
            Vector3 v3 = Vector3.zero;

            for (int i = 0, max = tabInfoList.Count; i < max; i++)
            {
                if (null == tabInfoList[i])
                {
                    continue;
                }

                List<BuffInfo> itemArr = PlayerBuffData.GetByTabType(tabInfoList[i].BuffTabID);
                // Tabs with no buffs get no title row.
                if (null == itemArr || itemArr.Count <= 0)
                {
                    continue;
                }
                // m_ShowPos holds the y of the previous row's center. Each step moves down by half
                // the previous row's height plus half the new row's height. The first title sits
                // exactly at m_InitPos. For example, with titles 40 high and items 60 high
                // starting from y 0, the title is at 0, the items at -50 and -110, and the next
                // title at -160.
                if (!Mathf.Approximately(m_ShowPos, m_InitPos.localPosition.y))
                {
                    m_ShowPos -= (m_TitleHeight + m_PreItemHeight) / 2;
                }

                // Title rows are cached by position in the tab list, not by tab ID, so a changed
                // tab list reuses rows by position.
                if (m_DicCachedTitle.ContainsKey(i))
                {
                    cacheObj = m_DicCachedTitle[i];
                }
                else
                {
                    goTitle = GameObject.Instantiate(m_TitlePrefab) as GameObject;
                    if (null == goTitle)
                    {
                        continue;
                    }
                    arrLbl = goTitle.GetComponentsInChildren<UILabel>(true);
                    if (null == arrLbl || arrLbl.Length == 0)
                    {
                        Debug.LogWarning(name + ".Init lbl can't be null");
                        continue;
                    }
                    cacheObj = new CustomObject(goTitle.transform, arrLbl[0]);
                    m_DicCachedTitle.Add(i, cacheObj);

                    v3 = goTitle.transform.localPosition;
                    UIUtils.SetParents(goTitle.transform, m_TitlePrefab.transform.parent);
                    goTitle.transform.localPosition = v3;
                }

                // If a cached entry's label or transform is gone, the whole tab is skipped, its
                // buffs included.
                if (null == cacheObj
                    || cacheObj.mLabel == null
                    || cacheObj.mTransf == null)
                {
                    continue;
                }
                

                v3 = cacheObj.mTransf.localPosition;
                v3.y = m_ShowPos;
                cacheObj.mTransf.localPosition = v3;
                cacheObj.mLabel.text = tabInfoList[i].TabName;

                m_PreItemHeight = m_TitleHeight;
                UIUtils.SetActive(cacheObj.mTransf, true);

                for (int j = 0; j < itemArr.Count; j++)
                {
                    PlayerBuffUI_Item item = m_ItemCache.OccupyItem();
                    if (null == item)
                    {
                        continue;
                    }

                    item.SetDragPanelContents(m_ParentPanel);
                    item.SetBuffCtrl(this);
                    showItemNum++;
                    m_ShowPos -= (m_ItemHeight + m_PreItemHeight) / 2;
                    item.InitInfo(itemArr[j]);

                    v3 = Vector3.zero;
                    v3.y = m_ShowPos;
                    item.transform.localPosition = v3;

                    m_PreItemHeight = m_ItemHeight;
                }
            }
        }

        m_ParentPanel.ResetPosition();
	    // The no-buff tip shows only when no item was placed, for example when every tab was empty
	    // or the cache gave out no items.
	    if (0 == showItemNum)
	    {
            m_LabelTips.gameObject.SetActive(true);
	    }
    }

    private void OnGetAllBuff(GameMsgBase msg)
    {
        Init();
    }

    private void OnApplyTransform(GameMsgBase msg)
    {
        GameMsg_S2C_UnApplyBuff result = msg as GameMsg_S2C_UnApplyBuff;
        if (null != result)
        {
            // A non-empty error is a tips key that is looked up for the message box. The list is
            // left as it was.
            if (!string.IsNullOrEmpty(result.m_strError))
            {
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(result.m_strError), null);
            }
            else
            {
                Init();
            }
        }
    }

    private void HideAllUI()
    {
        m_LabelTips.gameObject.SetActive(false);
        UIUtils.SetActive(m_TitlePrefab, false);
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
        // Resets the layout position to the start, ready for the next Init.
        m_ShowPos = m_InitPos.localPosition.y;
        m_PreItemHeight = 0;

        if (null != m_DicCachedTitle)
        {
            foreach (var obj in m_DicCachedTitle.Values)
            {
                UIUtils.SetActive(obj.mTransf, false);
            }
        }
    }

    class CustomObject
    {
        public CustomObject(Transform transf, UILabel lbl)
        {
            mTransf = transf; mLabel = lbl;
        }
        public Transform mTransf { get; private set; }
        public UILabel mLabel { get; private set; }
    }

    /// <summary>
    /// Only the buff's gene ID is sent. The list refreshes when the server's un-apply reply
    /// arrives.
    /// </summary>
    public void RequestUnApply(BuffInfo info)
    {
        GameMsg_C2S_UnApplyBuff b = new GameMsg_C2S_UnApplyBuff();
        b.m_GeneId = info.m_nGeneID;
        NetworkMgr.SendMsg(b);
    }

    public void RequestAllBuff()
    {
        GameMsg_C2S_GetAllBuff b = new GameMsg_C2S_GetAllBuff();
        NetworkMgr.SendMsg(b);
    }


    void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
