/*
 * Builds the scrollable list of mode items from ModelDataMgr for the Base or Super type. It
 * scrolls the panel so that a chosen mode sits at the dock point. Left, right or both arrows are
 * shown depending on whether the mode is first, last or in between. mDockMode records the docked
 * mode, so a move to the same mode is skipped, and RevertModeList clears it to force the next
 * move. A SelectMode call made before Awake is remembered and docked by the next AddUpdateMode.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.Model;
using static PrideLor.Client.Data.StaticData;

public class MusicChooseUI_ModeList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private Transform m_Dock;
    [SerializeField]
    private GameObject m_ElemPreb;
    [SerializeField]
    private UISprite m_LeftArrow;
    [SerializeField]
    private UISprite m_RightArrow;
    [SerializeField]
    private GameObject m_BothArrow;

    /// <summary>
    /// Set in Awake. Before that, SelectMode only stores the mode instead of scrolling.
    /// </summary>
    private bool mStart = false;
    /// <summary>
    /// Once an early SelectMode sets this, AddUpdateMode stops replacing the start mode with the
    /// first item. Nothing shown here clears it again.
    /// </summary>
    private bool mIgnore = false;
    private SongMode mStartMode = SongMode.None;

    private SongMode mDockMode = SongMode.None;
    private SongMode mFirstMode = SongMode.None;
    private SongMode mLastMode = SongMode.None;

    /// <summary>
    /// Reads the modes of the first and last grid items. A null item or a missing component leaves
    /// the previous value.
    /// </summary>
    void SetMode()
    {
        List<GameObject> items = m_Grid.GridItems;
        if(items.Count > 0)
        {
            int index = 0;
            if(items[index]!=null)
            {
                MusicChooseUI_ModeItem item = items[index].GetComponent<MusicChooseUI_ModeItem>();
                if(item!=null)
                {
                    mFirstMode = item.Mode;
                }
            }

            index = items.Count - 1;
            if(items[index]!=null)
            {
                MusicChooseUI_ModeItem item = items[index].GetComponent<MusicChooseUI_ModeItem>();
                if(item != null)
                {
                    mLastMode = item.Mode;
                }
            }
        }
    }

    /// <summary>
    /// With modes A, B and C, selecting B shows only the both-arrows object. With a single item,
    /// first equals last, so the first branch wins and only the right arrow shows.
    /// </summary>
    public void CheckMode(SongMode mode)
    {
        if (mode == mFirstMode)
        {
            m_BothArrow.SetActive(false);
            m_LeftArrow.gameObject.SetActive(false);
            m_RightArrow.gameObject.SetActive(true);
        }
        else if (mode == mLastMode)
        {
            m_BothArrow.SetActive(false);
            m_LeftArrow.gameObject.SetActive(true);
            m_RightArrow.gameObject.SetActive(false);
        }
        else
        {
            m_BothArrow.SetActive(true);
            m_LeftArrow.gameObject.SetActive(false);
            m_RightArrow.gameObject.SetActive(false);
        }
    }

    public void RevertModeList()
    {
        mDockMode = SongMode.None;
    }

    void Awake()
    {
        mStart = true;
    }

    // 选中总标题走配置，子标题从UI界面走
    public void AddUpdateMode(SongModeType songModeType)
    {
        if(m_ElemPreb != null && m_Grid !=null)
        {
            // Old items are destroyed before the rebuild.
            m_Grid.DestoryItems();

            bool bFillUp = true;
            List<CModelInfo> tempModeList = ModelDataMgr.GetModeList(songModeType);
            for(int i=0;i<tempModeList.Count;i++)
            {
                GameObject go = Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation) as GameObject;
                if(go != null)
                {
                    MusicChooseUI_ModeItem script = go.GetComponent<MusicChooseUI_ModeItem>();
                    if(script != null)
                    {
                        m_Grid.AddItemToGrid(go);

                        script.InitMode(tempModeList[i]);

                        // The first item created is treated as already docked. MoveToMode below
                        // scrolls only if the start mode differs from it.
                        if(bFillUp)
                        {
                            bFillUp = false;
                            mDockMode = script.Mode;
                            if (!mIgnore)
                            {
                                mStartMode = mDockMode;
                            }
                        }

                        GlobalFunc.SetFont(script.gameObject);
                    }
                    else
                    {
                        // An instance without the item script is destroyed and never added to the
                        // grid.
                        Destroy(go);
                    }
                }
            }

            SetMode();
            MoveToMode(mStartMode);
        }
    }

    void MoveToMode(SongMode mode)
    {
        if (mDockMode != mode)
        {
            // Searches the active children for the item of that mode. If none matches, the panel
            // does not move and mDockMode is unchanged.
            Transform[] trans = transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trans.Length; i++)
            {
                MusicChooseUI_ModeItem item = trans[i].GetComponent<MusicChooseUI_ModeItem>();
                if (item != null && item.Mode == mode)
                {
                    // Both positions are converted into the panel's local space, and the
                    // difference moves the item onto the dock. For example, an item at x 300 with
                    // the dock at x 0 gives an offset of -300.
                    Vector3 pos = m_ParentPanel.cachedTransform.InverseTransformPoint(trans[i].position);
                    Vector3 dock = m_ParentPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
                    Vector3 offset = dock - pos;
                    m_ParentPanel.MoveRelative(offset, false);

                    mDockMode = mode;
                    break;
                }
            }
        }
    }

    public void SelectMode(SongMode mode)
    {
        if (mStart == true)
        {
            MoveToMode(mode);
        }
        else
        {
            mIgnore = true;
            mStartMode = mode;
        }
    }

    void OnDisable()
    {
        // Any SpringPanel left on the parent panel is removed when the list is disabled.
        SpringPanel panel = m_ParentPanel.gameObject.GetComponent<SpringPanel>();
        if (panel != null)
        {
            Destroy(panel);
        }
    }
}
