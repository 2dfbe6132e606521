/*
 * Implements a drop-down picker. PopListPanel keeps its options as a map from key to text and,
 * once Start has run, rebuilds one PopListItem from a prefab into a grid for each non-empty
 * option. It highlights CurIndex and scrolls that item to a dock point. A click on an item comes
 * back through its OnSelect delegate: the panel moves the highlight, fires an "OnClick" event on
 * the PlayMaker FSM, and sends the new key to a target object with SendMessage. Setters that run
 * before Start only store the options, because Start does the first build. Animation-finish
 * callbacks switch the panel on and off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopListItem : MonoBehaviour
{
    [SerializeField] private UILabel m_ItemLabel;
    [SerializeField] private UISprite m_selectedBg;
    [SerializeField] private UISprite m_seprator = null;

    /// <summary>
    /// Set by PopListPanel.AddItem to the option's dictionary key, not its row position, and this
    /// is the value passed to OnSelect.
    /// </summary>
    public int Index { get; set; }
    public string ItemName { get; set; }
    public bool IsCur { get; set; }
    public bool showSeprator { get; set; }
    public Action<int> OnSelect { get; set; }

    /// <summary>
    /// The property setters do not redraw anything, so this must be called after changing them.
    /// </summary>
    public void RefreshUI()
    {
        UIUtils.LabelShow(m_ItemLabel, ItemName);
        UIUtils.SetActive(m_selectedBg, IsCur);
        UIUtils.SetActive(m_seprator, showSeprator);
    }

    /// <summary>
    /// Reports this item's key to the owning panel; when no handler is assigned, the click does
    /// nothing.
    /// </summary>
    private void OnClickOption(GameObject obj)
    {
        if (null != OnSelect) OnSelect(Index);
    }
}

public class PopListPanel : MonoBehaviour
{
    /// <summary>
    /// Receives SendMessage(OnChangeSelectionFun, newKey) after each change of selection; a missing
    /// receiver is ignored.
    /// </summary>
    [SerializeField] GameObject target;
    [SerializeField] string OnChangeSelectionFun;

    [SerializeField] private UIPanel m_popPanel;
    [SerializeField] private UIDraggablePanel m_dragPanel;
    [SerializeField] private Transform m_Dock;
    [SerializeField] private GameObject m_listItemPrefab;
    [SerializeField] private UISimpleGrid m_SimpleGrid;
    [SerializeField] private Vector3 m_Shifting = Vector3.zero;//根据需求偏移位置
    [SerializeField] private UIPanel m_SelfPanel;
    [SerializeField] private UILabel m_selectText;
    [SerializeField] private PlayMakerFSM m_playMaker;
    [SerializeField] private GameObject m_ArrowSprite;
    [SerializeField] private BoxCollider m_GridMode;
    /// <summary>
    /// Runs on each new item after its default setup and before it enters the grid, so callers can
    /// restyle rows.
    /// </summary>
    public Action<PopListItem> RefreshItem { get; set; }
    private Dictionary<int, string> options;
    public Dictionary<int, string> OptionDic
    {
        set
        {
            // Keeps the caller's dictionary itself rather than a copy; null becomes an empty map.
            // A redraw happens only after Start.
            options = value;
            if (options == null)
            {
                options = new Dictionary<int, string>();
            }
            if (m_bStart)
            {
                RefreshUI();
            }
        }
    }

    /// <summary>
    /// Empties the current map in place and renumbers the non-empty strings from zero. For example,
    /// ["A", "", "B"] becomes {0:"A", 1:"B"}. A null list leaves the map empty and skips the
    /// redraw.
    /// </summary>
    public List<string> OptionList
    {
        set
        {
            if (options == null)
            {
                options = new Dictionary<int, string>();
            }
            else
            {
                options.Clear();
            }
            if (value != null)
            {
                int index = 0;
                for (int i = 0; i < value.Count; i++)
                {
                    if (!string.IsNullOrEmpty(value[i]))
                    {
                        options.Add(index++, value[i]);
                    }
                }
                if (m_bStart)
                {
                    RefreshUI();
                }
            }
        }
    }

    /// <summary>
    /// A key into the options map. Setting it directly neither redraws the list nor notifies the
    /// target.
    /// </summary>
    public int CurIndex { get; set; }
   
    /// <summary>
    /// Maps each option key to its built row, so OnSelect and RelocateMode can reach rows by key.
    /// </summary>
    private Dictionary<int, PopListItem> coms = new Dictionary<int, PopListItem>(); 
    /// <summary>
    /// Set in Start; until then, the option setters only store data.
    /// </summary>
    private bool m_bStart; 
    private void Start()
    {
        m_bStart = true;
        RefreshUI();
    } 

    private void RefreshUI()
    {
        // Unity's Destroy is deferred to the end of the frame, so childCount does not shrink
        // during this loop and every child gets visited.
        for (int i = 0; i < m_popPanel.transform.childCount; i++)
        {
            Destroy(m_popPanel.transform.GetChild(i).gameObject);
        }
        coms.Clear();

        PopListItem temp = null;
        m_SimpleGrid.DestoryItems();
        if (options != null)
        {
            // Rows are built in the dictionary's enumeration order, and empty texts are skipped
            // without leaving a gap.
            foreach (var item in options)
            {
                if (!string.IsNullOrEmpty(item.Value))
                {
                    temp = AddItem(item.Key,item.Value); 
                    if (null != temp)
                    {
                        if (!coms.ContainsKey(item.Key))
                        {
                            coms.Add(item.Key, temp);
                        }
                    } 
                }  
            }
        }

        // temp is the last row built, so only the bottom row hides its separator.
        if (null != temp)
        {
            temp.showSeprator = false;
            temp.RefreshUI();
        }
        
        RelocateMode(CurIndex);


        //处理向下的图标
        if (options != null)
        {
            // With zero or one option, the arrow is hidden and the grid collider is disabled. When
            // options is null, both keep their previous state.
            if (options.Count <= 1)
            {
                UIUtils.SetActive(m_ArrowSprite, false);
                UIUtils.ColliderEnable(m_GridMode, false);
            }
            else
            {
                UIUtils.SetActive(m_ArrowSprite, true);
                UIUtils.ColliderEnable(m_GridMode, true);
            }
        }
    }

    PopListItem AddItem(int index,string name)
    {
        PopListItem popItem = null;

        GameObject newItem = Instantiate(m_listItemPrefab, m_listItemPrefab.transform.localPosition, m_listItemPrefab.transform.localRotation) as GameObject;
        // The caption is set as soon as the current key is seen, even if the item that follows
        // fails to build.
        if (index == CurIndex)
        {
            m_selectText.text = name;
        }
        if (newItem == null)
        {
            return popItem;
        }

        GlobalFunc.SetFont(newItem);
        PopListItem pop = newItem.GetComponent<PopListItem>();

        if (null != pop)
        {
            pop.OnSelect = OnSelect;
            pop.IsCur = (CurIndex == index);
            pop.Index = index;
            pop.ItemName = name;
            pop.showSeprator = true;
            pop.RefreshUI();

            if (RefreshItem != null)
            {
                RefreshItem(pop);
            }

            m_SimpleGrid.AddItemToGrid(newItem, m_Shifting);
            popItem = pop;
        }

        // A prefab without a PopListItem yields a discarded instance and a null result, and
        // RefreshUI then skips it.
        if (null == popItem)
        {
            Destroy(newItem);
        }

        return popItem;
    }

    /// <summary>
    /// Converts both world positions into the drag panel's local space and moves the panel by their
    /// difference. For example, an item at y=-120 and a dock at y=-40 give a move of +80. The panel
    /// is then clamped within its bounds.
    /// </summary>
    private void RelocateMode(int index)
    {
        if (null != coms && coms.ContainsKey(index) && null != coms[index])
        {
            Vector3 itemPos = m_dragPanel.cachedTransform.InverseTransformPoint(coms[index].transform.position);
            Vector3 dockPos = m_dragPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
            Vector3 move = dockPos - itemPos;
            m_dragPanel.MoveRelative(move,false);
            m_dragPanel.RestrictWithinBounds(true);
        }
    }

    private void OnSelect(int index)
    {
        // Clicking the row that is already current is ignored. Otherwise the FSM event and the
        // SendMessage fire even when the key is not in options.
        if (CurIndex != index)
        {
            if (options != null && options.ContainsKey(index))
            {
                m_selectText.text = options[index];
                if (null != coms)
                {
                    if (coms.ContainsKey(index))
                    {
                        coms[index].IsCur = true;
                        coms[index].RefreshUI();
                    }
                    if (coms.ContainsKey(CurIndex))
                    {
                        coms[CurIndex].IsCur = false;
                        coms[CurIndex].RefreshUI();
                    }
                }
            }
           
            m_playMaker.Fsm.Event("OnClick");
            CurIndex = index;
            target.SendMessage(OnChangeSelectionFun, CurIndex, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Runs when the panel has finished expanding: it enables the panel first so the scroll to the
    /// current row applies to a live panel.
    /// </summary>
    private void OnTanchuFinishEvent()
    {
        SetPanelState(true);
        RelocateMode(CurIndex);
    }

    private void OnSuojinFinishEvent()
    {
        SetPanelState(false);
    }

    private void SetPanelState(bool stat)
    {
        m_SelfPanel.enabled = stat;
    }
}
